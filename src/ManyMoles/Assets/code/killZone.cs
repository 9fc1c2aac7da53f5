using UnityEngine;
 
public class killZone : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider c)
	{
		Debug.Log ("tst");
		Destroy (c.gameObject);

	}
}
