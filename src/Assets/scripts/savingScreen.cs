/*
 * Starts SaveAndLoad.SaveLevel once, on the first frame. Meanwhile it adds a dot to tx every half
 * second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class savingScreen : MonoBehaviour {

	public Text tx;
	private float start, snap;
	private bool check, run;
	// Use this for initialization
	void Start () {
		start = Time.fixedTime;
		snap = start;
	}
	
	void LateUpdate(){
		// Update sets check first, so the coroutine starts in the first LateUpdate; run keeps it
		// from starting again.
		if(check && !run){
			
			StartCoroutine(saveIt());
			run = true;
		}
	}
	
	void Update () {
		check = true;
	}
	
	private IEnumerator saveIt(){
		
		SaveAndLoad.SaveLevel();
		yield return null;
		
		
		
	}
	
	void FixedUpdate () {
		// Reuses start as the seconds since the last dot.
		start = Time.fixedTime - snap;
		
		if(start > 0.5f){
			tx.text = tx.text + ".";
			snap = Time.fixedTime;
			check = true;
		}
		
		
	}
}
