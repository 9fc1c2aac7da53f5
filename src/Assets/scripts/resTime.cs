/*
 * Brings a disabled enemy back about 3.5 seconds after rez is called. It then restores its
 * renderer, collider and physics and adds one to staticStatus.remaining.
 */
using UnityEngine;

public class resTime : MonoBehaviour {

	private float time, timesnap;
	
	private bool ressurect;
	
	private GameObject targetofRez;
	
	void Start () {
		timesnap = Time.fixedTime;
		
		
	}
	
	void FixedUpdate () {
		
		// While idle, timesnap follows the clock so time stays 0; after rez, time counts up from
		// that point.
		if(!ressurect){
			timesnap = Time.fixedTime;  
		}else if(ressurect && time>3.5f){
			rezNow();
		}
		
		time = Time.fixedTime - timesnap;
			
	}
	
	public void rez(GameObject t){
		ressurect=true;
		targetofRez = t;
	}
	
	private void rezNow(){
		ressurect=false;
		GetComponent<FractureEnabled>().resetPos();
		
		
		GetComponent<Animator>().enabled = false;
		targetofRez.GetComponent<MeshRenderer>().enabled=true;
		targetofRez.GetComponent<BoxCollider>().enabled=true;
		targetofRez.GetComponent<Enemy>().activea=1;
		targetofRez.GetComponent<Enemy>().getTempXY();
		targetofRez.GetComponent<Rigidbody>().isKinematic=false;
		staticStatus.remaining=staticStatus.remaining+1;
	}
}
