/*
 * Makes an ability button bob up and down, shading its bar between two greens. When the ability
 * becomes unavailable the button slides down to a rest point, and back up when it is available
 * again. While connected, FixedUpdate moves the button and its fakeversion copy together through
 * direction and updown. After disconnect or quickDisconnect only the copy bobs, and the button
 * sits 0.28 below its start. connect slides the button up to the copy's height, then
 * finishConnection hands the bob back to it.
 */
using UnityEngine;

public class floatButton : MonoBehaviour {

	Vector3 pos;
	/// <summary>
	/// These are built from 0-255 style values, but Start overwrites their green channels with
	/// 250/255 and 155/255 before use.
	/// </summary>
	private Color maxGreen = new Color(0, 250, 0);
	private Color minGreen = new Color(0, 8, 0);

	private Color currentGreen = Color.green;


	private float target;
	private bool targetFound= false;

	private bool dup = true;

	private bool fakeconnection = true;


	public GameObject barcolor;
	public int type;
	private bool waitingToConnect=false;
	private bool disconnecting=false;

	private Vector3 tempPos;
	private Vector3 stoppedPos;

	public GameObject fakeversion;

	/// <summary>
	/// colourfadeno counts steps, so a full 0.28 slide at 0.01 per step takes 28 steps and ends at
	/// full fade: t = 28 × 1/28 = 1.
	/// </summary>
	private float colourfade = 1.0f/28.0f;
	private float colourfadeno = 1f;

	private float greenamount = 0.005731523f;

	private float displacement = 0.15f;

	/// <summary>
	/// Bob speed per fixed step; one 0.15 swing takes about 60 steps.
	/// </summary>
	private float speed = 2.5f/1000.0f;

	void Start () {
		stoppedPos = transform.position;
		stoppedPos.y = stoppedPos.y - 0.28f;
		pos = transform.position;
		targetFound = false;
		maxGreen.g = 250.0f/255.0f;
		minGreen.g = 155.0f/255.0f;
		if (debugger.debugmode) {
			barcolor.GetComponent<CD> ().ColourUpdate (maxGreen);
			// Disabling the component stops FixedUpdate, leaving the bar at full green.
			this.GetComponent<floatButton> ().enabled = false;
		}
		if(!Abilities.hardisinuse)
		animationCheck ();
	
	}

	public void animationCheck(){

		// Types 1, 2 and 3 match the vision, earth and teleport abilities; any other value leaves
		// the button connected.
		switch(type){
			
		case 1:
			if(Abilities.vision_current >0 || !Abilities.visionActive || Abilities.visionCorrupted){
				quickDisconnect();

			}
			break;
			
		case 2:
			if(Abilities.ultrasonic_Shot_current >0 || !Abilities.earthActive || Abilities.earthCorrupted){
				quickDisconnect();

			}
			break;
			
		case 3:
			if(Abilities.burrow_current >0 || !Abilities.teleportActive || Abilities.teleCorrupted){
				quickDisconnect();

			}
			break;
			
		}
	}



	//normal
	public void disconnect(){

		colourfadeno=1;

		fakeconnection = false;
		tempPos = transform.position;
		disconnecting = true;
	}
	//for Animation
	public void quickDisconnect(){

		// Unlike disconnect, this snaps straight to the rest height and whitens the bar without
		// animating.
		barcolor.GetComponent<CD> ().ColourUpdate (Color.white);
		
		fakeconnection = false;
		tempPos = transform.position;
		tempPos.y = stoppedPos.y;
		transform.position = tempPos;
	}

	public void connect(){
		colourfadeno=1;
		waitingToConnect = true;
		// The slide starts wherever the button is now and ends at pos.y, which updown keeps at the
		// copy's height while disconnected.
		tempPos = transform.position;

	}

	private void finishConnection(){
		waitingToConnect = false;
		// Snaps to the copy's height so the bob carries on from where the copy is.
		pos.y = fakeversion.transform.position.y;
		transform.position = pos;
		fakeconnection = true;
	}



	void FixedUpdate () {
	
		if(!targetFound){

			// true picks a target 0.15 above the current bob point and false one 0.15 below.
			// direction then sets dup to whether the button is above that target, so updown moves
			// toward it.
			if(dup){
				target = pos.y + displacement;
				currentGreen= minGreen;
			}
			else if(!dup){
				target = pos.y - displacement;
				currentGreen= maxGreen;
			}

			targetFound = true;
			dup = direction(target);
			
		}

		else if(targetFound){


			if(fakeconnection){
				updown(transform.position.y, target, dup);
				barcolor.GetComponent<CD> ().ColourUpdate(currentGreen);
			}

			else if(!fakeconnection){

				updown(fakeversion.transform.position.y, target, dup);

			}


		}

		// Slides up 0.01 per step, fading from white to the current green; runs alongside the
		// copy's bob, which no longer writes the button's position.
		if(waitingToConnect){

			if(tempPos.y < pos.y){
				tempPos.y = tempPos.y + 0.01f;
				barcolor.GetComponent<CD> ().ColourUpdate(Color.Lerp(Color.white, currentGreen, colourfade*colourfadeno));
				colourfadeno++;
				transform.position=tempPos;
			}
			else if(tempPos.y >= pos.y){

				finishConnection();
			}


		}

		if(disconnecting){

			if(tempPos.y > stoppedPos.y){

				tempPos.y = tempPos.y - 0.01f;
				barcolor.GetComponent<CD> ().ColourUpdate(Color.Lerp(currentGreen, Color.white, colourfade*colourfadeno));
				colourfadeno++;
				transform.position=tempPos;
			}
			else if(tempPos.y <= stoppedPos.y){
				disconnecting = false;
			}
		}
	
	}

	private bool direction(float target){

		bool dup = false;

		if(fakeconnection){
			if(transform.position.y > target)
				dup = true;
			else if(transform.position.y < target)
				dup=false;
		}
		else if (!fakeconnection){

			if(fakeversion.transform.position.y > target)
				dup = true;
			else if(fakeversion.transform.position.y < target)
				dup=false;
		}

		return dup;
	}

	/// <summary>
	/// Moves one speed step toward target and nudges the green while connected; once current passes
	/// target in the travel direction, targetFound is cleared so FixedUpdate picks the opposite
	/// swing.
	/// </summary>
	private void updown(float current, float target, bool up){
		pos = transform.position;

		if(!fakeconnection)
			pos = fakeversion.transform.position;
		if(current > target && up != false){
			pos.y = pos.y -speed;

			if(currentGreen.g > minGreen.g && fakeconnection){
				currentGreen.g = currentGreen.g - greenamount;			
			}

		}

		else if(target > current && !up){
			pos.y = pos.y + speed;
			if(currentGreen.g <maxGreen.g && fakeconnection){
				currentGreen.g = currentGreen.g + greenamount;		
			}
		}

		else if(target > current && up != false){
			targetFound = false;
			
		}
		else if(current > target && !up){
			targetFound= false;

		}


		if(fakeconnection)
			transform.position = pos;

		// The copy always takes the bob; the real button follows only while connected.
		fakeversion.transform.position = pos;
	}
}
