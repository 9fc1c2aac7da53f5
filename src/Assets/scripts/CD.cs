/*
 * Turns one ability's cooldown counter into a shader cutoff value on this object's material, so
 * the button visibly fills as the cooldown runs down. buttonNo picks the ability: 1 is vision, 2
 * the ultrasonic shot and 3 burrow. Start draws it once, and Enemy.reduceCD calls CooldownUpdate
 * again after each kill lowers a counter.
 */
using UnityEngine;

public class CD : MonoBehaviour {

	private float cutout;
	/// <summary>
	/// With these two values the cutoff starts at 0.741 and climbs toward 0.997 (0.741 + 0.256) as
	/// the remaining count falls toward zero.
	/// </summary>
	private float cutoutVar = 0.256f;
	private float cutoutMin = 0.741f;
	public int buttonNo;
	private Material thisone;

	// Use this for initialization
	void Start () {
		CooldownUpdate();
	}
	
	/// <summary>
	/// Renderer.material gives this renderer its own material instance, so the colour change does
	/// not reach other objects that share the asset.
	/// </summary>
	public void ColourUpdate(Color c){

		GetComponent<Renderer>().material.SetColor("_Color",c);

	}

	public void fullCutout(){
	}

	public void CooldownUpdate(){

		// A buttonNo other than 1, 2 or 3 matches no case, so cutout keeps its last value (0 at
		// first) and that value is still written below.
		switch(buttonNo){

			case 1:
				if(Abilities.vision_current < Abilities.vision_CD && Abilities.vision_current > 0){
					// Example: vision_CD 10 and vision_current 4 give 0.741 + (0.256/10)*6 =
					// 0.8946. The current > 0 test also means a zero cooldown length can never
					// reach this division.
					cutout = cutoutMin+(((cutoutVar)/Abilities.vision_CD)*(Abilities.vision_CD-Abilities.vision_current));
				}else if(Abilities.visionOnCD){
					Abilities.visionOnCD = false;
					soundFXManager._soundFXManger.playSound(0);
					cutout = cutoutMin;
					GameTime.sTickTockCube.GetComponent<TickTock>().eye.GetComponent<floatButton>().connect();

				}else{
					cutout = cutoutMin;
				}
			break;
			case 2:
				if(Abilities.ultrasonic_Shot_current < Abilities.ultrasonic_Shot_CD && Abilities.ultrasonic_Shot_current > 0){
					cutout = cutoutMin+(((cutoutVar)/Abilities.ultrasonic_Shot_CD)*(Abilities.ultrasonic_Shot_CD-Abilities.ultrasonic_Shot_current));

				}else if(Abilities.shockOnCD){
					soundFXManager._soundFXManger.playSound(0);
					Abilities.shockOnCD = false;
					cutout = cutoutMin;
					GameTime.sTickTockCube.GetComponent<TickTock>().shock.GetComponent<floatButton>().connect();
					
				}else{
					cutout = cutoutMin;
				}
			break;
			case 3:
				if(Abilities.burrow_current < Abilities.burrow_CD && Abilities.burrow_current > 0){
					cutout = cutoutMin+(((cutoutVar)/Abilities.burrow_CD)*(Abilities.burrow_CD-Abilities.burrow_current));
					
				}else if(Abilities.teleportOnCD){
					soundFXManager._soundFXManger.playSound(0);
					Abilities.teleportOnCD = false;
					cutout = cutoutMin;
					GameTime.sTickTockCube.GetComponent<TickTock>().teleport.GetComponent<floatButton>().connect();
					
				}else{
					cutout = cutoutMin;
				}
			break;

		}
		
		GetComponent<Renderer>().material.SetFloat("_Cutoff",cutout);

	}
}
