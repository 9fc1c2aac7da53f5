/*
 * Runs a timed shake-then-scatter effect on one object and puts it back afterwards. Start saves
 * its local position, rotation and texture. primer starts the clock, and FixedUpdate counts
 * seconds from it. For 3 seconds it tilts the object randomly each step, then drifts it along one
 * random axis until 5.5 seconds. At that point returnToSender restores the saved state and hands
 * control back to the UI and laser. The static boom flag is shared by every instance, and each
 * primer call clears it.
 */
using UnityEngine;

public class crumbControl : MonoBehaviour {

	Vector3 pos;
	Vector3 staticpos;
	float speed = 0.002f;
	Vector3 rot = new Vector3 (0.2f, 0.2f, 0.2f);
	int rndselect;
	int invert;
	float rand;
	static bool boom;
	public GameObject parent;
	float fragmentSpeed = 0.25f;
	float x;
	float y;
	float z;

	/// <summary>
	/// Seconds of drift allowed after the 3-second shake before the reset.
	/// </summary>
	float cut = 2.5f;


	//time 
	float time;
	float tsnap;

	bool primed = false;

	private GameObject copyof;

	Vector3 startpos;
	Quaternion startQ;

	Texture2D t;

	void intialize(){
		boom = false;
		pos = transform.position; //a gameobject will always have an vector3
		tsnap = Time.fixedTime;
	}


	void FixedUpdate(){
		if (primed) {
			time = Time.fixedTime - tsnap;
			if (!boom) {
				x = UnityEngine.Random.Range (-45f, 45f);
				y = UnityEngine.Random.Range (-45f, 45f);
				z = UnityEngine.Random.Range (-45f, 45f);

				rot.x = x;
				rot.y = y;
				rot.z = z;

				rand = UnityEngine.Random.Range (0f, speed);
			  
				pos.y += rand;
				Quaternion newOrientation = Quaternion.Euler(x,y,z);
				if (staticStatus.graphicQuality != 1) {
					transform.rotation = newOrientation;
					staticpos = transform.position;
					// Picks a random axis from 0 to 2 and a sign for the later drift; when
					// graphicQuality is 1 this is skipped and the object stays still.
					rndselect = UnityEngine.Random.Range (0, 3);
					invert = UnityEngine.Random.Range (0, 2);
					if (invert == 0) {
						fragmentSpeed = -0.25f;
					}
					else if (invert == 1) {
						fragmentSpeed = 0.25f;
					}
				}
				//wait 3 seconds
				if (time > 3f) {
					boom = true;
				}
			}
			//if its boom time
			else if (boom) {
				if (staticStatus.graphicQuality != 1) {
					pos = transform.position;
					switch (rndselect) {
					case 0:
						// Lerp clamps its factor to 1 and time is already above 3 here, so this
						// sets the axis to its current value plus fragmentSpeed, moving 0.25 units
						// per fixed step in either direction.
						pos.x = Mathf.Lerp (staticpos.x, pos.x + fragmentSpeed, time);
						break;
					case 1:
						pos.y = Mathf.Lerp (staticpos.y, pos.y + fragmentSpeed, time);
						break;
					case 2:
						pos.z = Mathf.Lerp (staticpos.z, pos.z + fragmentSpeed, time);
						break;
					}
					transform.position = pos;
				}
		
				//wait 2.5 seconds then reset
				if (time > (3f + cut)) {
					returnToSender ();
					UIGrowth.UIGrowthSinglton.gr.enabled = true;
					laser.holdscreen = false;
					laser.thisLaser.endScreen ();
				}
			}
		}else if(!primed){
			tsnap = Time.fixedTime;
		}
	}

	public void primer(){
		intialize ();
		primed = true;

	}

		
	// Use this for initialization
	void Start () {
		startpos = transform.localPosition;
		startQ = transform.rotation;
		t = (Texture2D) GetComponent<Renderer> ().material.mainTexture;
	}

	private void defaultRigidBody(){
		gameObject.AddComponent<Rigidbody> ();
		GetComponent<Rigidbody> ().mass = 0.0000001f;
		GetComponent<Rigidbody> ().angularDrag = 0;
		GetComponent<Rigidbody> ().interpolation = RigidbodyInterpolation.Extrapolate;
	}


	public void returnToSender(){
		primed = false;

		//allow user input
		gameObject.layer = 2;

		//intialize orig value
		if (staticStatus.graphicQuality != 1) {
			GetComponentInParent<Animator> ().enabled = false;
			GetComponentInParent<Animator> ().Rebind ();
		}

		GetComponentInParent<FractureEnabled>().resetPos();

		transform.rotation = startQ;
		transform.localPosition = startpos;
		GetComponent<Renderer> ().material.mainTexture = t;





	}
}
