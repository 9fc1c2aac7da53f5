using UnityEngine;

public class digging : MonoBehaviour {

	public GameObject mound;
	private float speed = 3e18f;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

	void FixedUpdate () {
		spin ();
	}

	void spin(){
		transform.Rotate(Vector3.forward*speed);
	}
}
