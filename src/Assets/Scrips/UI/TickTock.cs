/*
 * Forwards connect and disconnect to the floatButton component on the given object; the six object
 * fields are not read here.
 */
using UnityEngine;

public class TickTock : MonoBehaviour {

	public GameObject eye;
	public GameObject shock;
	public GameObject teleport;
	public GameObject eyeCut;
	public GameObject shockCut;
	public GameObject teleportCut;

	public void disconnect(GameObject g){ 
		g.GetComponent<floatButton> ().disconnect ();
	}

	public void connect(GameObject g){
		g.GetComponent<floatButton> ().connect ();
	}
}
