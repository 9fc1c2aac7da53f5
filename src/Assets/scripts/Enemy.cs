/*
 * Controls one enemy on the 8-wide, 64-tile board, where positions run from 1 and a row up is +8.
 * setXY stores the board position and reads grid coordinates from it. A true move flag makes the
 * next FixedUpdate pick a target tile from the game grid, and the enemy then glides there over 31
 * fixed steps. Touching the cicada costs a life or ends the game. killThis hides the enemy, hands
 * the corpse on, may drop a life, and updates score, the remaining count, waves, ability unlocks
 * and cooldowns.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {

	/// <summary>
	/// x and y index staticStatus.gameGrid, and position is the 1-based board tile that setXY last
	/// set.
	/// </summary>
	private int x,y,position;
	public int mypos;
	private int newPos;
	private Vector3 m_Vdestination;
	private Vector3 m_VSource;
	private float m_fLerp;
	private float target = 30;
	public GameObject life;
    private int cmd = -1;
	public static bool visionNow;
	public static bool earthNow;
	public static bool teleNow;

	public bool move;
	private bool moving;
	public static float dropchance = 0.01f;
	public static float d_dropchance = 0.01f;

	public int shadeLocation = -1;

	public int activea = 1;

	public int colourSelector = -1;
	public Color shade = Color.black;
	private Color[] shades = staticStatus.allColors;
	private float meters = 0;

	public int outColor = -1;


	private bool iamtheLast = false;

	private int tempX = 0;
	private int tempY = 0;

	private bool dead = false;

	/// <summary>
	/// Only the first call after a restore saves x and y, because dead stays true until getTempXY
	/// clears it, so repeated calls keep the first saved pair.
	/// </summary>
	public void setTempXY(){

		if(!dead){
			tempX = x;
			tempY = y;
		}
		dead = true;
	}

	public void getTempXY(){
		dead = false;
		x = tempX;
		y = tempY;
	}

	public void theLastOne(){
		iamtheLast = true;
	}
	
	// Use this for initialization
	void Start () {
		// In tutorial mode colourSelector must be set to a valid index into shades, because its
		// default of -1 would be out of range.
		int colorIndex = 0;

		if(TutorialMode.tutorialmode){
			colorIndex = colourSelector;
		}else if (!TutorialMode.tutorialmode){
			// The integer Random.Range excludes its upper bound, so every colour index can be
			// picked.
			colorIndex = Random.Range(0,shades.Length);
		}

		outColor = colorIndex;
		shade = shades[colorIndex];

		// Enemies of the same colour all get the same shared material from
		// staticStatus.sEnemyMats, and no per-enemy copy is made.
		GetComponent<Renderer>().sharedMaterial = staticStatus.sEnemyMats[colorIndex];
		shadeLocation = colorIndex;
	}

	void OnBecameInvisible(){
		// Only acts for a dead enemy (activea 0) in scene 1 while earth is corrupted, and then
		// registers the corpse with the tile it died on.
		if(this.gameObject != null && activea == 0 && Application.loadedLevel == 1 && Abilities.earthCorrupted){
			gameBoardManager.GBM.getTile(mypos).GetComponent<touch>().setDeadOnMe(this.gameObject);
		}
	}

	/// <summary>
	/// The -99 sentinel marks a dead enemy, and ExpertControl.fireTeleport skips any enemy that
	/// returns it.
	/// </summary>
	public int aliveStanding(){
		int returnthis = -99;

		if(activea == 1){
			returnthis = mypos;
		}

		return returnthis;
	}

	private void increaseWave(){
		staticStatus.wave++;
		checkAbilityUnlock();
	}

	private void checkAbilityUnlock(){

		// tutorialmode is known to be false here, so the test at the end passes only if an unlock
		// below switched it on. The three checks are separate ifs, so several abilities can unlock
		// in one wave, and the last one decides tutorialSeq.
		if(!TutorialMode.tutorialmode && !Abilities.hardisinuse){
			if(!Abilities.visionActive && staticStatus.wave == Abilities.getUnlockVision() && !Abilities.visionActive){
				staticStatus.checkLevel = true;
				Abilities.visionActive = true;
				visionNow = true;
				AbilityTempSystem.ATS.unlock();
				laser.tutorialoverride = true;
				TutorialMode.tutorialmode = true;
				TutorialMode.tutorialSeq = 1;
				
				SaveAndLoad.SaveUnlocks();
			}if(!Abilities.earthActive && staticStatus.wave == Abilities.getUnlockShock() && !Abilities.earthActive){
				staticStatus.checkLevel = true;
				Abilities.earthActive = true;
				earthNow = true;
				AbilityTempSystem.ATS.unlock();
				laser.tutorialoverride = true;
				TutorialMode.tutorialmode = true;
				TutorialMode.tutorialSeq = 2;
				
				SaveAndLoad.SaveUnlocks();
			}if(!Abilities.teleportActive && staticStatus.wave == Abilities.getUnlockTeleport() && !Abilities.teleportActive){
				staticStatus.checkLevel = true;
				Abilities.teleportActive = true;
				teleNow = true;
				AbilityTempSystem.ATS.unlock();
				laser.tutorialoverride = true;
				TutorialMode.tutorialmode = true;
				TutorialMode.tutorialSeq = 3;

				SaveAndLoad.SaveUnlocks();
			}
			if(TutorialMode.tutorialmode){
				GameTime.sWaveComplete.GetComponent<miscButtonFunc>().checkSpin();
				AbilityTempSystem.ATS.setTempWave();
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	void FixedUpdate(){
		if(move){
			move = false;
			calcNewPos();
		}
			
		// Movement pauses while GameTime.halted() is nonzero and stops for dead enemies. cmd -1
		// (no move) skips the Lerp, but the step count still runs.
		if(moving && GameTime.halted() == 0 && activea == 1){

			switch(cmd){
					case 1:
						transform.position = Vector3.Lerp(m_VSource, m_Vdestination, m_fLerp);
						break;
					case 2:
						transform.position = Vector3.Lerp(m_VSource, m_Vdestination, m_fLerp);
						break;
					case 3:
						transform.position = Vector3.Lerp(m_VSource, m_Vdestination, m_fLerp);
						break;
					case 4:
						transform.position = Vector3.Lerp(m_VSource, m_Vdestination, m_fLerp);
						break;
			}

			// Example: m_fLerp goes 0, 1/30, ... 30/30, which is 31 positions, so the enemy lands
			// on the destination on the step where meters reaches 31 (target + 1).
			m_fLerp += 1/30f;
			meters++;

			if(meters == target+1){
				moving = false;
				meters = 0;

				// In hard mode only the enemy marked by theLastOne reports its arrival. With
				// teleport corrupted it also passes its position and itself, because fireTeleport
				// moves that enemy.
				if(Abilities.hardisinuse && iamtheLast && Abilities.teleCorrupted){						// check if last and tele corrupted 
					iamtheLast = false;
					ExpertControl.CheckTrigger(position,this.gameObject);
				}else if(Abilities.hardisinuse && !Abilities.teleCorrupted && iamtheLast){
					iamtheLast = false;
					ExpertControl.CheckTrigger();
				}

			}
		}
	}
	
	public void setXY(int pos){
		position = pos;
		mypos = pos;
		// retrievesMagnetude must return an "x,y" string. A part that fails to parse leaves its
		// coordinate at 0, and a string without a comma makes splitted[1] throw.
		string thisString = staticStatus.retrievesMagnetude(pos);
		string[] splitted = thisString.Split(new char [] {','});

		int.TryParse(splitted[0], out x);
		int.TryParse(splitted[1], out y);
		
	}
	
	public int getX(){
		return x;
	}
	
	public int getY(){
		return y;
	}

	public void setX(int sx){
		x = sx;
	}

	public void setY(int sy){
		y =sy;
	}
	
	private void calcNewPos(){

		cmd = -1;

		// An x of 999 means the enemy stays on its current tile.
		if(x != 999){
			newPos = staticStatus.gameGrid[x,y];
		}else if(x == 999){
			newPos = position;
		}

        int left = position - 1;
        int right = position + 1;
        int up = position + 8;
        int down = position - 8;

		// The source and destination are set only for a real move, and the destination keeps the
		// enemy's current height so it slides flat across the tiles.
		if (newPos != position){

			m_fLerp = 0;
			m_VSource = transform.position;
			m_Vdestination = gameBoardManager.GBM.getTile(newPos).transform.position;
			m_Vdestination.y = transform.position.y;
		}
		
		if(newPos == position){
			cmd = -1;
		}else if(newPos == left){
			cmd = 1;
		}else if(newPos == right){
			cmd = 2;
		}else if(newPos == up){
			cmd = 3;
		}else if(newPos == down){
			cmd = 4;
		}

		moving = true;
	}

	void OnCollisionEnter(Collision c){

		// With godmode on and no lives left, neither cicada branch runs, so the enemy survives the
		// contact.
		if(c.collider.tag == "cicada" && staticStatus.lives == 0 && !cicada.godmode){
			soundFXManager._soundFXManger.Death();
			staticStatus.pauseGame();

			if(!TutorialMode.tutorialmode){
			
				GameTime.sGameOver.GetComponent<miscButtonFunc>().fetchGreenPoints();
				GameTime.sGameOver.GetComponent<miscButtonFunc>().GreenCalcCircle();
				
				if(Abilities.hardisinuse){
					AbilityTempSystem.ATS.turnOnAbilities();
				}

				GameTime.sGameOver.SetActive(true);

				if(Abilities.hardisinuse){
					foreach(GameObject go in GameTime.sGameOverHC){
						go.SetActive(false);
					}
				}
			
			}else if(TutorialMode.tutorialmode){
				UIGrowth.UIGrowthSinglton.gr.enabled = true;
				UIGrowth.UIGrowthSinglton.gameObject.SetActive(false);
				GameTime.sTutGameOver.SetActive(true);
			}
		}else if(c.collider.tag == "cicada" && staticStatus.lives > 0){
		
			soundFXManager._soundFXManger.playSound(3);
			soundFXManager._soundFXManger.playSound(5);
			hitSprite._hitpSprite.beenHit();

			// Lives drop before killThis, and the cicada's shield goes up only when this hit has
			// taken the last life.
			staticStatus.lives--;
			staticStatus.updateLives();
			killThis(false);

			if(Abilities.visionCorrupted && ExpertControl.shieldMode()){
				GetComponentInChildren<shields>().destroyShield();
			}

			if(staticStatus.lives == 0){
                cicada.shield();
            }

			cicada.boomer();
			staticStatus.fireweapon();

		}else if(c.collider.tag == "enemy"){
			killThis(false);
		}
	}

	public void moveCorpse(){
		// tiles is 0-based while mypos starts at 1, hence the -1.
		Vector3 whatever = gameBoardManager.GBM.tiles[mypos-1].transform.position;
		whatever.y = gameObject.transform.position.y; 
		gameObject.transform.position = whatever;
	}

	public void killThis(bool earthquake){

		// A drop needs rolldice <= dropchance. For example, a dropchance of 0.05 drops on about
		// (0.05 - 0.01) / 0.99, or roughly 4%, of kills.
		float rolldice = Random.Range(0.01f,1f);
		// No random drop comes from the last remaining enemy or from a corrupted earthquake. In
		// the tutorial, lifeOverride forces a single drop and then clears itself.
		if((!earthquake||!Abilities.earthCorrupted) && (staticStatus.remaining>1&&!TutorialMode.tutorialmode)&&rolldice<=dropchance){
			deadDrop();																					
		
		}else if(TutorialMode.tutorialmode&&TutorialMode.lifeOverride){
			deadDrop();
			TutorialMode.lifeOverride = false;
		}

		// The enemy is made inactive, kinematic, invisible and collider-less rather than
		// destroyed, and FractureController takes the object as a corpse.
		activea = 0;
		gameBoardManager.GBM.getTile(mypos).GetComponent<touch>().removeEnemy();
		gameObject.GetComponent<Rigidbody>().isKinematic = true;
		gameObject.GetComponent<MeshRenderer>().enabled = false;	//invisible
		gameObject.GetComponent<BoxCollider>().enabled = false;

		FractureController.fracControl.GetComponent<FractureController>().getCorpse(gameObject,earthquake);


		// Earthquake kills while earth is corrupted neither score nor count down remaining. The
		// wave advances exactly when remaining reaches 0.
		if((!earthquake||!Abilities.earthCorrupted) && !TutorialMode.tutorialmode){
			staticStatus.increaseScore();
			staticStatus.remaining--;
			if(staticStatus.remaining == 0) increaseWave();
			
			reduceCD();																					

		}else if(TutorialMode.tutorialmode){
			staticStatus.remaining--;
			if(staticStatus.remaining == 0){
				UIGrowth.UIGrowthSinglton.gr.enabled = true;
				increaseWave();
			}
		}
	}

	/// <summary>
	/// Each kill takes one off every running cooldown and redraws that ability's cutout. Vision
	/// only counts down while no vision shot and no ability are in use.
	/// </summary>
	private void reduceCD(){

		if(Abilities.burrow_current > 0){
			Abilities.burrow_current--;													//decrement teleport cd
			GameTime.sTickTockCube.GetComponent<TickTock>().teleportCut.GetComponent<CD>().CooldownUpdate();
		} 
		
		if(Abilities.ultrasonic_Shot_current > 0){
			Abilities.ultrasonic_Shot_current--;
			GameTime.sTickTockCube.GetComponent<TickTock>().shockCut.GetComponent<CD>().CooldownUpdate();
		}

		if(Abilities.vision_current > 0 && Abilities.visionshot == 0 && !Abilities.abilityINUSE){
			Abilities.vision_current--;

			GameTime.sTickTockCube.GetComponent<TickTock>().eyeCut.GetComponent<CD>().CooldownUpdate();

		}
	}

	private void deadDrop(){
		Quaternion r_quaternion = gameObject.GetComponent<Transform>().rotation;
		r_quaternion.x = 0.75f;
		Instantiate(life,gameObject.transform.position,r_quaternion);
		soundFXManager._soundFXManger.playSound(11);
	}
}
