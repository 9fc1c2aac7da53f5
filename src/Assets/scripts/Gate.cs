/*
 * Runs a teleport gate as a state machine in Gateready: 0 is idle, 1 follows intiallight starting
 * the particles, 2 follows the move once the second ring's particles stop, and 3 follows once the
 * third ring's stop. The move puts mainCamLaser.sCic at the destination's travelToMe result; when
 * Abilities.teleCorrupted is set, it moves the object passed to corruptionOveride instead.
 * dropthis lets the rings fall, and state 3 restores them.
 */
using UnityEngine;

public class Gate : MonoBehaviour {

	public GameObject blindring1;
	public GameObject blindring2;
	public GameObject blindring3;
	public GameObject upstream;
	public GameObject[] all;
	public GameObject topring;
	public GameObject middlering;
	public GameObject bottomring;
	public GameObject whole;
	private Vector3 vtop;
	private Vector3 vmid;
	private Vector3 vbottom;
	private Vector3 vwhole;
	private float time;
	private float timesnap;
	int Gateready;
	private GameObject enemyGameObject;
	private Vector3 corruptedDestination;

	/// <summary>
	/// With teleCorrupted set, this must run before the gate fires so that enemyGameObject and its
	/// target are set for the move.
	/// </summary>
	public void corruptionOveride(GameObject g, Vector3 pos){ 
		enemyGameObject = g;
		corruptedDestination = pos;

	}

	void Start(){
		// Rings are stored and restored by local position, the whole gate by world position.
		vtop = topring.transform.localPosition;
		vmid = middlering.transform.localPosition;
		vbottom = bottomring.transform.localPosition;
		vwhole = whole.transform.position;
	
	}
	public void dropthis(){
		topring.GetComponent<Rigidbody> ().useGravity = true;
		middlering.GetComponent<Rigidbody> ().useGravity = true;
		bottomring.GetComponent<Rigidbody> ().useGravity = true;
		topring.GetComponent<Rigidbody> ().isKinematic = false;
		middlering.GetComponent<Rigidbody> ().isKinematic = false;
		bottomring.GetComponent<Rigidbody> ().isKinematic = false;
	}

	public void intiallight(){

		this.tag = ("Untagged");
		upstream.gameObject.GetComponent<ParticleSystem> ().Play ();
		secondary ();

	}

	void secondary(){

		blindring1.gameObject.GetComponent<ParticleSystem> ().Play ();
		blindring2.gameObject.GetComponent<ParticleSystem> ().Play ();
		blindring3.gameObject.GetComponent<ParticleSystem> ().Play ();
		Gateready = 1;

	}

	void FixedUpdate(){

		// timesnap stops updating on the step that does the move, so state 3's one-second wait
		// counts from the move, including time spent in state 2.
		if (Gateready == 1 || Gateready == 0) {
			timesnap = Time.fixedTime;
		}

		if (Gateready == 1 && blindring2.GetComponent<ParticleSystem> ().isStopped  ) {

			if(Abilities.teleCorrupted == false)
			{
			mainCamLaser.sCic.transform.position = mainCamLaser.destination.GetComponent<touch> ().travelToMe();
			}else if(Abilities.teleCorrupted == true){

				enemyGameObject.transform.position = corruptedDestination;
			}
			Gateready = 2;
		}else if (Gateready == 2 && blindring3.GetComponent<ParticleSystem> ().isStopped ) {
			foreach (GameObject b in all) {
				// The colliders stay off while the tag reads teleGate and come back with the
				// reset.
				b.GetComponent<BoxCollider> ().enabled = false;
			}
			this.tag = ("teleGate");
			Gateready = 3;

		} else if (Gateready == 3) {



			time = Time.fixedTime - timesnap ;
				if (time > 1f) {
				foreach (GameObject b in all) {
					b.GetComponent<BoxCollider> ().enabled = true;
				}
				topring.GetComponent<Rigidbody> ().useGravity = false;
				middlering.GetComponent<Rigidbody> ().useGravity = false;
				bottomring.GetComponent<Rigidbody> ().useGravity = false;
				topring.GetComponent<Rigidbody> ().isKinematic = true;
				middlering.GetComponent<Rigidbody> ().isKinematic = true;
				bottomring.GetComponent<Rigidbody> ().isKinematic = true;
				topring.transform.localPosition = vtop;
				middlering.transform.localPosition = vmid;
				bottomring.transform.localPosition = vbottom;
				whole.transform.position = vwhole;
				Gateready = 0;
				// Enemies are resumed only after a corrupted teleport.
				if (Abilities.teleCorrupted == true) {
					GameTime.continueEnemies();
				}

			}




		}


	}




}
