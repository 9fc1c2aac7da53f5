/*
 * Each physics step, copies the visible flag of the nearest RotateLife onto this object's
 * MeshRenderer.
 */
using UnityEngine;

public class sidevisible : MonoBehaviour {

	bool myparent;
	// Use this for initialization
	void Start () {
		myparent = gameObject.GetComponentInParent<RotateLife>().visible;
		
	}
	
	void Update () {
	
	}
	
	void FixedUpdate(){
		
		myparent = gameObject.GetComponentInParent<RotateLife>().visible;
		
		if(myparent){
			gameObject.GetComponent<MeshRenderer>().enabled=true;
		}else if(!myparent){
			gameObject.GetComponent<MeshRenderer>().enabled=false;
		}
	}
}
