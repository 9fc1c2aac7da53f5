/*
 * Draws a short-lived beam from this object to the current target and, once no shots remain, runs
 * the end-of-round sequence. The fire methods play sounds, apply a hit or miss to staticStatus and
 * set fire. While fire is set, Update keeps the beam on the target and closes it after 0.8
 * seconds. Update also watches staticStatus.remaining: at zero, if no end flag or game-over panel
 * is up, explode clears the vision effects, raises endscreen and calls endScreen, which picks the
 * next panel or scene. FixedUpdate scrolls the beam texture on its own.
 */
using UnityEngine;

public class laser : MonoBehaviour {

	private LineRenderer line;

	/// <summary>
	/// Fixed time at which the current shot began; while not firing, Update keeps it at the current
	/// time so timer stays at zero.
	/// </summary>
	private float timesnap;
	private float timer;

	private Vector3 pos0 ;

	public bool fire =false;

	/// <summary>
	/// Raised by explode; endScreen does nothing until it is set, and once it is set Update stops
	/// calling explode.
	/// </summary>
	public static bool endscreen=false;

	public  GameObject other;

	/// <summary>
	/// While true, endScreen does nothing; Start raises it in tutorial sequence 2.
	/// </summary>
	public static bool holdscreen=false;

	private MeshRenderer mr;

	public static laser thisLaser;

	/// <summary>
	/// When set, endScreen shows the normal wave-complete panel even in tutorial mode.
	/// </summary>
	public static bool tutorialoverride=false;

	/// <summary>
	/// Lets endScreen show a panel or load a scene at most once per instance; the sounds and
	/// ability changes before that check run on every allowed call.
	/// </summary>
	private bool oneTime=false;

	private Vector2 offX = new Vector2(0, 0);

	// Use this for initialization
	void Start () {
		// The static flags outlive the scene, so each Start resets them before this instance is
		// published in thisLaser.
		oneTime=false;
		tutorialoverride =false;
		thisLaser = GetComponent<laser>();
		mr = this.GetComponent<MeshRenderer>();
		endscreen = false;
		line = this.GetComponent<LineRenderer>();
		line.enabled = false;
		timesnap = Time.fixedTime;

		pos0 = this.transform.localPosition;



		// The beam's start stays at the starting local position; only point 1 is moved after this.
		line.SetPosition(0, pos0);

if(TutorialMode.tutorialmode && TutorialMode.tutorialSeq == 2){
			holdscreen = true;
		}
	
	}



	/// <summary>
	/// Ends the round only when endscreen is set and holdscreen is not. The end sound depends on
	/// hard mode. Music, cicada movement and raycasts are then stopped, and scores or abilities are
	/// settled for normal, hard or tutorial play.
	/// </summary>
	public void endScreen(){
		if (endscreen && !holdscreen) {
						soundFXManager._soundFXManger.stopSound (6);
						soundFXManager._soundFXManger.stopSound (4);
						if (!Abilities.hardisinuse) {
								soundFXManager._soundFXManger.playSound (17);
 
						
						} else if (Abilities.hardisinuse) {
								soundFXManager._soundFXManger.playSound (21);
 
						}
						MusicSelector._musicSelector.pauseMusic();
						mainCamLaser.sCic.GetComponent<cicada> ().DeleteMove ();
						mainCamLaser.disabledRaycast = true;
			
						if(!Abilities.hardisinuse){
								GameTime.sWaveComplete.GetComponent<miscButtonFunc> ().GreenCalcCircle ();
								GameTime.sWaveComplete.GetComponent<miscButtonFunc> ().fetchGreenPoints ();
								
								GameTime.sWaveComplete.GetComponent<miscButtonFunc> ().setAbilityNums ();
						}
						
			if(TutorialMode.tutorialmode && TutorialMode.tutorialStarted){
						


						Abilities.pointsSetMoveSpeed (PointsSystem.getMove ());
						
						TutorialMode.turnoffTutorialMode();
						if(staticStatus.wave ==1)
							AbilityTempSystem.ATS.turnOnAbilities();
					}

			if(Abilities.hardisinuse)
				AbilityTempSystem.ATS.turnOnAbilities();
						
						
						if(!oneTime){




								// Waves up to 50 show a panel; past 50 a scene is loaded instead:
								// 2 in normal play and 3 in hard mode.
								if(staticStatus.wave < 51){
										if((!Abilities.hardisinuse && !TutorialMode.tutorialmode) || tutorialoverride){
												GameTime.sWaveComplete.SetActive(true);
						GameTime.sWaveComplete.GetComponent<miscButtonFunc>().checkSpin();
										}
										else if(Abilities.hardisinuse){



						BonusManager._BM.calculateBonuses();
						GameTime.sEndgameExpertScreen.SetActive(true);
										}
										else if(TutorialMode.tutorialmode && !tutorialoverride){

						GameTime.stutorialComplete.SetActive(true);
					}
								}
								else if(staticStatus.wave > 50 && !Abilities.hardisinuse){

										Application.LoadLevel (2);
								}
								else if(staticStatus.wave > 50 && Abilities.hardisinuse){
										
										Application.LoadLevel (3);
								}


				if(TutorialMode.tutorialmode && staticStatus.wave ==1 && TutorialMode.tutorialStarted){

					if(!TutorialMode.intialTutorial)
						AbilityTempSystem.ATS.setStaticWave();


					Abilities.abilityINUSE =false;

						TutorialMode.tutorialmode =false;
					TutorialMode.tutorialStarted = false;
				}
								oneTime=true;
						}
					
				
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if (!fire) {
		
			timesnap=Time.fixedTime;
			
		}
		
		// Example: a shot fired at fixedTime 10.0 gives timer 0.5 at 10.5 and is closed on the
		// first frame after 10.8.
		timer = Time.fixedTime - timesnap;

		if(fire)
			updateLine ();

		if (timer > 0.8 && fire) {
		
			timesnap=Time.fixedTime;
		
			line.enabled = false;
			fire=false;
			GameTime.gt.colourFade=false;
			staticStatus.boom=0;
		
			// With shots left the weapon is readied again, and if the vision shot has just been
			// spent, the vision effect is removed and enemies resume.
			if(staticStatus.remaining !=0){
				staticStatus.fireweapon();

				if(Abilities.visionshot == 0 && Abilities.abilityINUSE && Abilities.visionOnCD){
					soundFXManager._soundFXManger.unpauseMusic();
					mainCamLaser.spartical.SetActive(false);
					mainCamLaser.spartical2.SetActive(false);
					mainCamLaser.cammy.GetComponent<GrayscaleEffect>().enabled =false;
					mainCamLaser.smainLight.GetComponent<Light>().shadows = UnityEngine.LightShadows.Soft;
					Abilities.vision_current = Abilities.vision_CD;
					GameTime.continueEnemies();
				}
			}

			else if(staticStatus.remaining == 0 && !endscreen && !GameTime.sGameOver.activeInHierarchy && !GameTime.sTutGameOver.activeInHierarchy)
				explode();


		}
		else if(staticStatus.remaining==0 && !endscreen && !GameTime.sGameOver.activeInHierarchy && !GameTime.sTutGameOver.activeInHierarchy)
				explode();

		
	}

	/// <summary>
	/// Clears every vision effect and sets visionshot to 0, then sets endscreen before calling
	/// endScreen, since endScreen returns at once without it.
	/// </summary>
	private void explode(){
		soundFXManager._soundFXManger.unpauseMusic();
		Abilities.visionshot = 0;
		mainCamLaser.spartical.SetActive(false);
		mainCamLaser.spartical2.SetActive(false);
		mainCamLaser.cammy.GetComponent<GrayscaleEffect>().enabled =false;
		mainCamLaser.smainLight.GetComponent<Light>().shadows = UnityEngine.LightShadows.Soft;
		endscreen = true;
		endScreen();
		GameTime.continueEnemies();
	}

	void FixedUpdate(){

		// The offset grows 0.01 per fixed step on both axes; after about 100 steps y reaches 1,
		// and both are set to -0.01 so the next add brings them back to 0.
		if (offX.y >= 1) {
			offX.x =-0.01f;
			offX.y = -0.01f;
				}


		offX.x = offX.x + 0.01f;
		offX.y = offX.y +0.01f;



		mr.material.SetTextureOffset("_MainTex", offX);
	}

	/// <summary>
	/// Runs one scripted step per shot, only while the tutorial is frozen; the step is read once
	/// before the enemy loop.
	/// </summary>
	private void tutorialMover(){
		int moverstep = TutorialMode.moverstep;

		if(TutorialMode.tutorialmode && TutorialMode.timerFreeze){

		
			GameObject[] enemies =  GameObject.FindGameObjectsWithTag("enemy");
			foreach(GameObject enemy in enemies){
				if(enemy.GetComponent<Enemy>().activea == 1){
					int patch = enemy.GetComponent<Enemy>().mypos;

					// Step 0 moves the active enemy on patch 38 and sets the colour and life
					// overrides; step 1 shows the move prompt and unlocks movement. Each step runs
					// once for each active enemy.
					switch(moverstep){
						case 0:
							if(patch == 38){

								TutorialMode.weaponsLock=true;
								UIGrowth.UIGrowthSinglton.Shrink();
								GameTime.pMoveThem();

								GameTime.overRideMove(5, 5, enemy);
							}

							TutorialMode.colourOverride = staticStatus.allColors[5];
							TutorialMode.lifeOverride = true;
							break;
						case 1:
							UIGrowth.UIGrowthSinglton.Grow("A Life has dropped! Tap the adjacent square to move to it.",
							                               new Vector2(-145,110));
							UIGrowth.UIGrowthSinglton.hideButton();
							TutorialMode.cicadaMovelocked = false;

							break;

					}	
				}

			}
		// Advances once per call, and only inside the tutorial check.
		TutorialMode.moverstep++;
		}
	}



	public void firelaser(){

		soundFXManager._soundFXManger.playSound (9);
		soundFXManager._soundFXManger.playSound (5);

				line.SetPosition (1, staticStatus.target);

		if(Abilities.hardisinuse)
			AccurateTime._AT.enemyHit();

				GameTime.gt.colorVinesLerp (staticStatus.weaponColour);


		OSHookBridge.timedVibrate(100);

		// 9 marks a hit on the last remaining shot and 2 any other hit; dudlaser uses -2, and
		// Update sets 0 when the beam closes.
		if(staticStatus.remaining ==1)
			staticStatus.boom = 9;
		else if(staticStatus.remaining != 1)
			staticStatus.boom=2;

		staticStatus.GOTarget.GetComponent<Enemy>().killThis(false);

		if(TutorialMode.tutorialmode & TutorialMode.timerFreeze)
			tutorialMover();	
		// Set last: raising fire starts Update's 0.8 second timer and the target tracking.
		fire = true;
		line.enabled = true;
	}

	/// <summary>
	/// Same beam and timing as firelaser, but the shield is destroyed, not the enemy, and boom and
	/// the tutorial step are left alone.
	/// </summary>
	public void firelaserAtShield(){
		line.SetPosition (1, staticStatus.target);
		soundFXManager._soundFXManger.playSound (9);
		soundFXManager._soundFXManger.playSound (22);

		if(Abilities.hardisinuse)
			AccurateTime._AT.enemyHit();

		GameTime.gt.colorVinesLerp (staticStatus.weaponColour);

		OSHookBridge.timedVibrate(100);
		
		staticStatus.GOTarget.GetComponentInChildren<shields>().destroyShield();
		ExpertControl.shieldHit();
		
		fire = true;
		line.enabled = true;
	}
	
	/// <summary>
	/// A miss: the shot is counted in missed with boom -2, and in tutorial mode a cross marker is
	/// placed at the target.
	/// </summary>
	public void dudlaser(){
	
		soundFXManager._soundFXManger.playSound (9);
		soundFXManager._soundFXManger.playSound (10);

		GameTime.gt.colorVinesLerp (staticStatus.weaponColour);

		line.SetPosition (1, staticStatus.target);
		staticStatus.missed++;
		staticStatus.boom=-2;
	
		fire = true;
		line.enabled = true;

		if(TutorialMode.tutorialmode){
			
			Vector3 xpositions = staticStatus.target;
			
			// The marker keeps the target's x and z but sits at the fixed height 3.5.
			xpositions.y=3.5f;

			Instantiate(mainCamLaser.xcross, xpositions,mainCamLaser.xcross.transform.rotation);
			
		}

	}


	/// <summary>
	/// Called every frame while firing so the beam end follows GOTarget, which must exist for the
	/// whole 0.8 seconds.
	/// </summary>
	private void updateLine(){
		staticStatus.target = staticStatus.GOTarget.transform.position;
		line.SetPosition(1, staticStatus.target);
	}
	public static void Reset(){
	}
}
