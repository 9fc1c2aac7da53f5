/*
 * Sets the static FBM reference in Awake and forwards animation checks to all three float buttons.
 * checkButtonCD updates only the eye cooldown.
 */
using UnityEngine;

public class floatButtonMaster : MonoBehaviour {

	public static floatButtonMaster FBM;

	public floatButton eye;
	public floatButton quake;
	public floatButton teleport;

	public CD cEye;
	public CD cQuake;
	public CD cTeleport;

	void Awake () {
		FBM = this.GetComponent<floatButtonMaster> ();
	}



	public void checkAnimation(){


		eye.animationCheck ();
		quake.animationCheck ();
		teleport.animationCheck ();
	}

	public void checkButtonCD(){

		cEye.CooldownUpdate ();
	}
}
