/*
 * Keeps the start position and rotation so resetPos can restore them, and an on-board flag that
 * also shows or hides txt; resetanimation rebinds and re-enables the Animator.
 */
using UnityEngine;

public class FractureEnabled : MonoBehaviour {

	private bool onBoard;
	private Vector3 v;
	private Quaternion q;
	public GameObject txt;


	// Use this for initialization
	void Start () {
		v = transform.position;
		q = transform.rotation;
	}
	public void resetPos (){
		transform.position = v;
		transform.rotation = q; 
		if(txt != null){
		txt.SetActive(false);
		}
		onBoard = false;
	}

	public void Board(){
		onBoard = true; 
		if (txt != null) {
			txt.SetActive (true);
		}
	}

	public bool getBoard(){
		return onBoard;
	}

	public void resetanimation(){

		GetComponent<Animator> ().Rebind ();
		GetComponent<Animator> ().enabled = true;
	}

}
