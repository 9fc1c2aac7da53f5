/*
 * Places a disc sprite at one of three x offsets from its starting position and shows it. setEye
 * only activates the object.
 */
using UnityEngine;

public class corruptedDiscSelector : MonoBehaviour {

	public Sprite eye;
	public Sprite earth;
	public Sprite teleport;

	public static corruptedDiscSelector CDS;

	public SpriteRenderer sr;

	private Vector3 pos;

	// Use this for initialization
	void Awake () {
		CDS = GetComponent<corruptedDiscSelector> ();
	}

	private void Start(){
		pos = transform.position;
	}

	public void setEye(){
		
		gameObject.SetActive (true);
	}

	public void setEarth(){
		// pos is a stored copy, so repeated calls keep adding their offsets.
		pos.x += 2.5f;
		sr.sprite = earth;
		transform.position = pos;
		gameObject.SetActive (true);
	}

	public void setTeleport(){
		pos.x += 5f;
		sr.sprite = teleport;
		transform.position = pos;
		gameObject.SetActive (true);
	}
}
