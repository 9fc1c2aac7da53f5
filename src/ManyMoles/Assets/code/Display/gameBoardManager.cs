/*
 * Sets itself as the static GBM in Start. getTile returns the first tile whose touch.cicadaonme
 * equals Position, or null if none matches.
 */
using UnityEngine;

public class gameBoardManager : MonoBehaviour {

	public static gameBoardManager GBM;

	public GameObject[] tiles = new GameObject[64];

	// Use this for initialization
	void Start () {

		GBM = this;
	
	}

	public GameObject getTile(int Position){

		GameObject returnPatch = null;

		foreach(GameObject tile in tiles){
			if(tile.GetComponent<touch>().cicadaonme == Position){
				returnPatch = tile;
				break;
			}
		}


		return returnPatch;
	}

}
