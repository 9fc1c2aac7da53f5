using UnityEngine;

public class CogRotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		
	}

	void FixedUpdate(){
		// Turns one degree per physics step, so the spin speed follows the fixed timestep, not the
		// frame rate.
		transform.Rotate(Vector3.forward*1f);
	}
}
