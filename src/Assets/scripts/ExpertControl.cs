/*
 * Runs the hard-mode twist. Start resets the shared static state, corrupts one of three abilities
 * at random, and picks a threshold between 18 and 28 of remaining enemies. When the last-moving
 * enemy arrives, Enemy calls CheckTrigger. Once remaining falls to the threshold, actionController
 * fires the corrupted ability against the player: an earthquake after 0.3 s, shields plus
 * grayscale for vision, or a teleport of that enemy next to the cicada after 0.3 s. EXC holds the
 * scene instance because Invoke needs one.
 */
using UnityEngine;

public class ExpertControl : MonoBehaviour {

	/// <summary>
	/// Shielded vision ends after this many shieldHit calls.
	/// </summary>
	private const int d_shieldCount = 3;
	private static int _shieldCount = 0;

	/// <summary>
	/// army holds the shield child of each added enemy. ptr wraps back to 0 only in hard mode, and
	/// fireVision, endVision and fireTeleport read all 48 slots.
	/// </summary>
	private static GameObject[] army = new GameObject[48];
	private static int ptr = 0;

	private static int pastCorruption = -1;
	private static int currentCorruption;
	private static bool triggerFired = false;

    private static int enemyPos;

    private static GameObject enemyGameObject;

    private static ExpertControl EXC;

    private static int secretTrigger = 0;

    public static void addArmy(GameObject g){
		
		if(ptr == 48 && Abilities.hardisinuse){
			ptr = 0;
		}

		army[ptr] = g.GetComponentInChildren<shields>().gameObject;
		ptr++;
	}

	private static void corruptor(){

		// Reset does not clear pastCorruption, and it is static, so a later run in the same
		// session always corrupts a different ability than the one before. Random.Range(1,4)
		// yields 1 to 3.
		if(pastCorruption != -1){
			currentCorruption = pastCorruption;
			while(currentCorruption == pastCorruption){
				currentCorruption = Random.Range(1,4);
			}
			pastCorruption = currentCorruption;
		}else if (pastCorruption == -1){
			currentCorruption = Random.Range(1,4);
			pastCorruption = currentCorruption;
		}

		switch(currentCorruption){

		case 1: 
			Abilities.visionCorruptor();
			corruptedDiscSelector.CDS.setEye();			// set up disc on device 
			AbilityTempSystem.ATS.act.onlyVisionOff();	//	functionality 
			GameTime.gt.eyepic.GetComponentInParent<floatButton>().enabled = false;				// lights float up with material
			break;
		case 2:
			Abilities.earthCorruptor();
			corruptedDiscSelector.CDS.setEarth();			// set up disc on device 
			AbilityTempSystem.ATS.act.onlyEarthOff();		//	functionality 
			GameTime.gt.shockpic.GetComponentInParent<floatButton>().enabled = false;			// lights float up with material
			break;
		case 3:
			Abilities.teleCorruptor();
			corruptedDiscSelector.CDS.setTeleport();			// set up disc on device 
			AbilityTempSystem.ATS.act.onlyTeleOff();			//	functionality 
			GameTime.gt.telepic.GetComponentInParent<floatButton>().enabled = false;			// lights float up with material
			break;
		}

		floatButtonMaster.FBM.checkAnimation();
	}

	public static void Reset(){
		Abilities.visionCorrupted = false;
		Abilities.earthCorrupted = false;
		Abilities.teleCorrupted = false;
		_shieldCount = 0;
		triggerFired = false;
		_shieldMode = false;
	}


	private static bool _shieldMode = false;

	public static bool shieldMode(){
		return _shieldMode;
	}
	
	/// <summary>
	/// When the count reaches 0, the shields hide and the grayscale effect switches off.
	/// </summary>
	public static void shieldHit(){
		_shieldCount--;

		if(_shieldCount == 0){
			endVision();
		}
	}
	// Use this for initialization
	void Start () {
		EXC = GetComponent<ExpertControl>();
		Reset();
		if(Abilities.hardisinuse){
			corruptor();
		}
        // The integer Random.Range excludes 29, so the trigger fires at some point between 28 and
        // 18 remaining enemies.
        secretTrigger = Random.Range(18,29);
	}

	private static void endVision(){

		foreach(GameObject g in army){	g.GetComponent<MeshRenderer>().enabled = false;		}	
		
		_shieldMode = false;
		mainCamLaser.cammy.GetComponent<GrayscaleEffect>().enabled = false;
	}

	private static void fireVision(){
		// Only shields of living enemies (activea 1) are shown, and the count is reset to 3 for
		// each activation.
		_shieldMode = true;
		
		foreach(GameObject g in army){	
			if(g.GetComponentInParent<Enemy>().activea == 1){
				g.GetComponent<MeshRenderer>().enabled = true;
			}
		}	

		mainCamLaser.cammy.GetComponent<GrayscaleEffect>().enabled = true;
		_shieldCount = d_shieldCount;
	}

	private void fireEarthQuake(){
		// Slot 3 of Abilities.activations runs the earthquake as if the player had used it.
		Abilities.activations[3]();		// this invokes the earthquake function without user asking it
	}

	private void fireTeleport(){

		Vector3[] adjacentList = new Vector3[4];
		int cicadaPos = cicada.cicadapos;
		Vector3 destination;
		
		bool left = true;
		bool right = true;
		bool up = true;
		bool down  = true;
		

		// The edge switch rules out neighbours that are off the board. Corners lose two directions
		// and other border tiles lose one.
		switch(cicadaPos){
		
		case 1:
			left = false;
			down = false;
			break;
		case 2:
			down = false;
			break;
		case 3:
			down = false;
			break;
		case 4:
			down = false;
			break;
		case 5:
			down = false;
			break;
		case 6:
			down = false;
			break;
		case 7:
			down = false;
			break;
		case 8:
			down = false;
			right = false;
			break;
		case 9:
			left = false;
			break;
		case 16:
			right = false;
			break;
		case 17:
			left = false;
			break;
		case 24:
			right = false;
			break;
		case 25:
			left = false;
			break;
		case 32:
			right = false;
			break;
		case 33:
			left = false;
			break;
		case 40:
			right = false;
			break;
		case 41:
			left = false;
			break;
		case 48:
			right = false;
			break;
		case 49:
			left = false;
			break;
		case 56:
			right = false;
			break;
		case 57:
			left = false;
			up = false;
			break;
		case 58:
			up = false;
			break;
		case 59:
			up = false;
			break;
		case 60:
			up = false;
			break;
		case 61:
			up = false;
			break;
		case 62:
			up = false;
			break;
		case 63:
			up = false;
			break;
		case 64:
			right = false;
			up = false;
			break;

		}

		
		int l = cicadaPos-1;
		int r = cicadaPos+1;
		int d = cicadaPos-8;
		int u = cicadaPos+8;
		
		// Any neighbour tile where a living enemy stands is also ruled out as a destination.
		foreach(GameObject g in army){
			int pos = g.GetComponentInParent<Enemy>().aliveStanding();
			if(pos != -99){
				if(l == pos && left){
					left = false;						// this block initiates the list to limit destinations
				}else if(r == pos && right){			// issue is if left is the end - if left ends up to be one of the possible destination the invocation must die
					right = false;
				}else if(u == pos && up){
					up = false;
				}else if (d == pos){
					if(down){
						down = false;
					}
				}
			}
		}
		
		// When no neighbour is free, nothing happens and triggerFired stays false, so a later
		// CheckTrigger can try again.
		if(up||down||left||right){
			int counter = 0;
			
			// this block sets up the list

			if(up){
				adjacentList[counter] = gameBoardManager.GBM.tiles[(cicadaPos+8)-1].transform.position;
				counter++;
			}
			
			if(down){
				adjacentList[counter] = gameBoardManager.GBM.tiles[(cicadaPos-8)-1].transform.position;
				counter++;
			}
			
			if(left){
				adjacentList[counter] = gameBoardManager.GBM.tiles[(cicadaPos-1)-1].transform.position;
				counter++;
			}
			
			if(right){
				adjacentList[counter] = gameBoardManager.GBM.tiles[(cicadaPos+1)-1].transform.position;
				counter++;
			}
			
            //point pick 
            destination = adjacentList[Random.Range(0,counter)];            // [0,counter)

			// enemyPos is 1-based, so the enemy starts the teleport from the tile it reported in
			// CheckTrigger.
			Vector3 newEnemyPosition = gameBoardManager.GBM.tiles[enemyPos-1].transform.position;			//send these outs

			mainCamLaser.cammy.GetComponent<mainCamLaser>().enemyTeleport(newEnemyPosition,destination,enemyGameObject);		// enemy teleport

			triggerFired = true;
			soundFXManager._soundFXManger.playSound(24);
		}
	}
	
	public static void CheckTrigger(){
        if ((Abilities.hardisinuse) && (staticStatus.remaining <= secretTrigger) && (!triggerFired))
        {
            actionController();
		}
	}
	
	public static void CheckTrigger(int i,GameObject e){
        if ((Abilities.hardisinuse) && (staticStatus.remaining <= secretTrigger) && (!triggerFired))
        {		// dont want it to trigger imediately
            enemyPos = i;
			enemyGameObject = e;
            // The action is held back while cicada.foward is true. enemyPos and enemyGameObject
            // are still updated.
            if (!cicada.foward) {
                actionController();
            }
		}
	}
	
	void earthQuakeInvoker(){
		Invoke("fireEarthQuake",0.3f);
	}

	void TeleportInvoker(){
		Invoke("fireTeleport",0.3f);
	}
	
	private static void actionController(){
		if(Abilities.earthCorrupted && !triggerFired){
			triggerFired = true;
			EXC.earthQuakeInvoker();
		}else if(Abilities.visionCorrupted && !triggerFired){
            triggerFired = true;
            fireVision();
		}else if(Abilities.teleCorrupted && !triggerFired){
			// For teleport, triggerFired is set inside fireTeleport only when a destination
			// existed, so it can fire again until one does.
			EXC.TeleportInvoker();
		}
	}

}
