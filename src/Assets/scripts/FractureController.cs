/*
 * Keeps pools of pre-made fracture objects and places one over an enemy's corpse. Awake builds the
 * pools in rows behind this object and publishes itself through the static fracControl. getCorpse
 * picks the first free object from the regular pool or the hard-mode pool, depending on boom and
 * Abilities.earthCorrupted. corpseToBoard then moves that object onto the caller, copies the
 * caller's texture and starts its effects.
 */
using UnityEngine;

public class FractureController : MonoBehaviour {

	public GameObject HCfracturesRez;
	public GameObject fracturePrefab;
	public GameObject lowQualPrefab;
	public static GameObject fracControl;
	private Vector3 instancePos;
	GameObject[] fractures = new GameObject[20];
	GameObject[] HCFractures = new GameObject[14];


	void Awake(){

		// Any quality other than 1 swaps in the low-quality prefab before pooling, so every
		// regular fracture is built from it.
		if (staticStatus.graphicQuality != 1) {


			fracturePrefab = lowQualPrefab;
		}




		// The first row starts one unit up and ten units back; its 20 copies step z by 1, spanning
		// z-10 to z+9.
		instancePos = this.gameObject.transform.position;
		instancePos.y = instancePos.y + 1;
		instancePos.z = instancePos.z - 10;
		fracControl = this.gameObject;

		for(int x = 0; x < fractures.Length; x++){
		fractures[x] = (GameObject)Instantiate (fracturePrefab, instancePos, fracturePrefab.transform.rotation);
			instancePos.z = instancePos.z + 1;
		}
		// The second row starts at the same point shifted 2 on x; its 14 copies step z by 2,
		// spanning z-10 to z+16.
		instancePos = this.gameObject.transform.position;
		instancePos.y = instancePos.y + 1;
		instancePos.z = instancePos.z - 10;
		instancePos.x = instancePos.x - 2;
		// Without hardisinuse this pool is never filled and every entry stays null.
		if(Abilities.hardisinuse){
			for(int x = 0; x < HCFractures.Length; x++){
				HCFractures[x] = (GameObject)Instantiate (HCfracturesRez, instancePos, HCfracturesRez.transform.rotation);
				instancePos.z = instancePos.z + 2;
			}
		}
	

	}

	/// <summary>
	/// Only the first object whose getBoard() is false is used; if every object in the chosen pool
	/// is already boarded, nothing happens.
	/// </summary>
	public void getCorpse(GameObject caller, bool boom){
		Quaternion quat = caller.transform.rotation;
		Vector3 position = caller.transform.position;
		Texture2D text = (Texture2D)caller.GetComponent<MeshRenderer> ().material.mainTexture;
		if (boom == false || Abilities.earthCorrupted == false) {
			for (int x = 0; x < fractures.Length; x++) {
				if (fractures [x].GetComponent<FractureEnabled> ().getBoard () == false) {
					corpseToBoard (fractures [x], quat, position, text, boom);
					// The enemy moves its corpse only after the fracture has taken its place.
					caller.GetComponent<Enemy> ().moveCorpse ();
					break;
				}
			}
		} else if (boom == true && Abilities.earthCorrupted == true) {
			for (int x = 0; x < HCFractures.Length; x++) {
				if (HCFractures [x].GetComponent<FractureEnabled> ().getBoard () == false) {
					corpseToBoard (HCFractures [x], quat, position, text, boom);
					// resTime.rez on the chosen object receives the enemy so it can bring it back.
					bringback(HCFractures [x], caller);
					break;
				}
			}
		}
	}

	void bringback(GameObject chosen, GameObject caller){

		chosen.GetComponent<resTime> ().rez (caller);

	}

	void corpseToBoard(GameObject chosen, Quaternion q, Vector3 pos, Texture2D text, bool boom){

		// The hard-mode path leaves the staticStatus target unchanged.
		if (boom == false || Abilities.earthCorrupted == false) {
			staticStatus.GOTarget = chosen;
			staticStatus.target = chosen.transform.position;
		}


		chosen.GetComponent<FractureEnabled> ().Board ();
		Component[] allChild = chosen.GetComponentsInChildren<MeshRenderer> ();
		q.x = 0f;
		chosen.transform.position = pos;
		if (boom == false) {
			chosen.GetComponentInChildren<ParticleSystem> ().Play ();
		} else if (boom == true && Abilities.earthCorrupted == true) {
			chosen.GetComponent<FractureEnabled> ().resetanimation ();
		}

		// Each child mesh takes the caller's texture. explode.primer runs on the regular path.
		// local runs when boom is false, and crumbControl.primer runs for boom without corruption.
		foreach (Component c in allChild) {
			c.GetComponent<MeshRenderer> ().material.mainTexture = text;
			if (boom == false || Abilities.earthCorrupted == false) {
				c.GetComponent<explode> ().primer ();
			}
			if (boom == false) {
				
				c.GetComponent<explode> ().local ();
			} else if (boom == true && Abilities.earthCorrupted == false) {
				c.GetComponent<crumbControl> ().primer ();

			}
		}
		// The Animator is only switched at low quality: on for a plain death and off for a boom
		// without corruption.
		if (staticStatus.graphicQuality != 1 && boom == false) {
			chosen.GetComponent<Animator> ().enabled = true;
		} else if (staticStatus.graphicQuality != 1) {
			if (boom == true && Abilities.earthCorrupted == false) {
				chosen.GetComponent<Animator> ().enabled = false;
			}
		}


	}





}
