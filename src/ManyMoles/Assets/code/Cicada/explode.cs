/*
 * Runs a timed sequence for an object once it is primed, keyed off the shared staticStatus.boom
 * flag. When boom reaches 2 it latches, clears the flag after 0.9 seconds, and fades both
 * materials' alpha until 5 seconds. It then resets and calls crumbControl.returnToSender. primer()
 * arms it, and local() jumps straight to the fade phase.
 */
using UnityEngine;

public class explode : MonoBehaviour {

	private float timer;
	private float timeswitch;
	private bool triggered = false;
	private int localBoom;
	private Vector3 vec;
	private bool stepswitch=false;

	private bool primed=false;

	// Use this for initialization
	void Start () {

		timeswitch = Time.fixedTime;
	
	}
	
	void FixedUpdate () {
	
		if(primed){
			if(TutorialMode.tutorialmode & UIGrowth.UIGrowthSinglton.uiStep ==4 && !stepswitch){
				stepswitch=true;
				UIGrowth.UIGrowthSinglton.timerOn();
			}

		timer = Time.fixedTime - timeswitch;

			if(!triggered){

				localBoom = staticStatus.boom;

				// Only a value of 2 latches. While the shared flag is 0 the start time keeps
				// moving, so timer counts from the last step boom was 0.
				if(localBoom == 2){

					triggered=true;
					localBoom=1;
				}
				else if(staticStatus.boom==0){

					timeswitch = Time.fixedTime;
				}
			}

			if(timer > 0.90f && localBoom == 1 && triggered){

				staticStatus.boom = 0;
				localBoom = 5;		
			}

			else if(timer > 1.00f && timer < 5.0f && localBoom == 5){
				Color c1 = this.GetComponent<Renderer>().materials[0].color;
				// Alpha drops 0.0035 on each fixed step between 1 and 5 seconds.
				c1.a = c1.a - 0.0035f;
				Color c2 = this.GetComponent<Renderer>().materials[1].color;
				c2.a = c2.a - 0.0035f;
				this.GetComponent<Renderer>().materials[0].color=c1;
				this.GetComponent<Renderer>().materials[1].color=c2;

			}
			else if(timer > 5.00f && localBoom == 5){
				reset();
				gameObject.GetComponent<crumbControl>().returnToSender();
			}
		}
		else if (!primed){

			timeswitch = Time.fixedTime;
		}
	
	}

	public void primer(){

		primed = true;
	}

	private void reset(){

		primed = false;
		localBoom = 0;
		triggered = false;
		this.GetComponent<Renderer>().materials[0].color=Color.white;
		this.GetComponent<Renderer>().materials[1].color=Color.white;
	}


	public void local(){
	
		localBoom = 5;
		triggered = true;
		timeswitch = Time.fixedTime;
		timer = Time.fixedTime - timeswitch;
	}
}
