/*
 * Runs the tutorial through static flags that other scripts read: tutorialmode turns it on,
 * tutorialSeq picks the stage, and the lock flags block moving, firing, colour matching and the
 * timer. On each scene load, Awake disables the normal spawners and applies the stage's locks.
 * Start then snapshots that state, or restores the earlier snapshot after a failure, and shows the
 * stage's message through UIGrowth.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TutorialMode : MonoBehaviour {

	/// <summary>
	/// The inspector-assigned array takes the place of this one; every entry must be set, since
	/// turnoffNormalSpawns calls SetActive on each.
	/// </summary>
	public GameObject[] spawners = new GameObject[28];
	/// <summary>
	/// Being static, these flags outlive the component and carry a stage's settings across scene
	/// loads.
	/// </summary>
	public static bool tutorialmode = false;
	public static bool tutorialStarted = false;
	public static bool intialTutorial = false;
	public static bool timerFreeze = false;
	public static Color colourOverride;
	public static int moverstep = 0;
	public static int tutorialSeq = 1;
	public static bool lifeOverride = false;
	public static bool cicadaMovelocked = false;
	public static bool colourLock = false;
	public static bool weaponsLock = false;
	public static bool tutorialFailed = false;

	/// <summary>
	/// Snapshot used to replay a failed stage; -1 marks a value not yet captured.
	/// </summary>
	private static int tempTutSeq = -1;
	private static bool tempLifeOverride = false;
	private static bool tempCicadaMoveLocked = false;
	private static bool tempColourLock = false;
	private static bool tempWeaponsLock = false;
	private static int tempMoverstep = -1;
	private static int tempRemaining = -1;

	/// <summary>
	/// Restores the defaults above, including the snapshot, but leaves intialTutorial and
	/// colourOverride unchanged.
	/// </summary>
	public static void Reset(){
		tutorialmode = false;
		tutorialStarted = false;
		timerFreeze = false; 
		moverstep = 0;
		tutorialSeq = 1;
		lifeOverride = false;
		cicadaMovelocked = false;
		colourLock = false;
		weaponsLock = false;
		tutorialFailed = false;
		tempTutSeq = -1;
		tempLifeOverride = false;
		tempCicadaMoveLocked = false;
		tempColourLock = false;
		tempWeaponsLock = false;
		tempMoverstep = -1;
		tempRemaining = -1;
	}

	private string start = "This is you. A lonely cicada. To survive the encroaching enemies you will need to follow my intructions.";

	/// <summary>
	/// Runs before Start, so the locks set here are already in place when Start snapshots them.
	/// </summary>
	void Awake(){
			if (tutorialmode) {
				turnoffNormalSpawns ();
				tutorialStarted = true;
			}		
	}

	/// <summary>
	/// Captures the stage, the locks and staticStatus.remaining for getTut.
	/// </summary>
	void setTut(){
		TutorialMode.tempTutSeq = TutorialMode.tutorialSeq;
		TutorialMode.tempCicadaMoveLocked = TutorialMode.cicadaMovelocked;
		TutorialMode.tempLifeOverride = TutorialMode.lifeOverride;
		TutorialMode.tempColourLock = TutorialMode.colourLock;
		TutorialMode.tempWeaponsLock = TutorialMode.weaponsLock;
		TutorialMode.tempMoverstep = TutorialMode.moverstep;
		TutorialMode.tempRemaining = staticStatus.remaining;
	}

	/// <summary>
	/// Clearing tutorialFailed makes the next Start take a fresh snapshot instead of restoring
	/// again.
	/// </summary>
	void getTut(){
		TutorialMode.tutorialSeq = TutorialMode.tempTutSeq;
		TutorialMode.cicadaMovelocked = TutorialMode.tempCicadaMoveLocked;
		TutorialMode.lifeOverride = TutorialMode.tempLifeOverride;
		TutorialMode.colourLock = TutorialMode.tempColourLock;
		TutorialMode.weaponsLock = TutorialMode.tempWeaponsLock;
		TutorialMode.moverstep = TutorialMode.tempMoverstep;
		staticStatus.remaining = TutorialMode.tempRemaining;
		TutorialMode.tutorialFailed =false;
	}

	/// <summary>
	/// Keeps tutorialmode set and resets tutorialSeq to 1, unlike QuitTutorialMode, which clears
	/// tutorialmode and sets tutorialSeq to 0.
	/// </summary>
	public static void turnoffTutorialMode(){ 
		lifeOverride = false;
		cicadaMovelocked = false;
		colourLock = false;
		weaponsLock = false;
		moverstep = 0;
		tutorialSeq = 1;
		timerFreeze = false;
		staticStatus.checkLevel = true;
	}
	public static void QuitTutorialMode(){
		TutorialMode.tutorialmode = false;
		lifeOverride = false;
		cicadaMovelocked = false;
		colourLock = false;
		weaponsLock = false;
		moverstep = 0;
		tutorialSeq = 0;
		timerFreeze = false;
		staticStatus.checkLevel = true;
	}

	/// <summary>
	/// Zeroes the points move speed and disables every spawner, then applies the current stage's
	/// locks and its single ability; a stage outside 0 to 3 gets only the speed and spawner
	/// changes.
	/// </summary>
	private void turnoffNormalSpawns(){
		Abilities.pointsSetMoveSpeed (0);
		TutorialMode.intialTutorial = false;
		foreach (GameObject g in spawners) {
			g.SetActive (false);
		}
		switch (tutorialSeq) {
		case 0: //FIRST TUTORIAL
				//no abilities; can't move; can't fire; no colour matching; time is frozen
			AbilityTempSystem.ATS.turnOffAbilities ();
			weaponsLock = true;
			cicadaMovelocked = true;
			colourLock = true;
			timerFreeze = true;
			intialTutorial = true; 
			break;
		case 1:
				//vision ability; can't move; no colour matching
			AbilityTempSystem.ATS.turnOffAbilities ();
			AbilityTempSystem.ATS.act.vision(); //turn on vision
			weaponsLock = false;
			cicadaMovelocked = true;
			colourLock = true;
			timerFreeze = false;
			break;
		case 2:
				//quake ability; can't move; no colour matching
			AbilityTempSystem.ATS.turnOffAbilities ();
			AbilityTempSystem.ATS.act.earth(); //turn on earth
			weaponsLock = false;
			cicadaMovelocked = true;
			colourLock = true;
			timerFreeze = false;
			break;
		case 3:
				//tele ability; can't move; no colour matching
			AbilityTempSystem.ATS.turnOffAbilities ();
			AbilityTempSystem.ATS.act.tele(); //turn on tele
			weaponsLock = false;
			cicadaMovelocked = true;
			colourLock = true;
			timerFreeze = false;
			break;
		}
	}

	void Start(){
		// The snapshot is taken before the per-stage overrides below, so the moverstep of 10 or 20
		// and the locks set there are not part of it.
		if (tutorialFailed) {
			getTut ();
		} else if (!tutorialFailed){
			setTut ();
		}
		// Stage 0 shows the intro and hides the hourglass. Stages 1 to 3 stop time, moving and
		// firing, then announce the new ability in a boxed message with its button hidden.
		if (tutorialmode && tutorialSeq == 0) {
			colourOverride =staticStatus.allColors[0];
			freezeTime ();

			UIGrowth.UIGrowthSinglton.Grow (start, new Vector2 (-96, 102));
		} else if (tutorialmode && tutorialSeq == 1) {
			colourOverride =staticStatus.allColors[0];
			moverstep = 10; //stop move
			timerFreeze = true; //stop time
			weaponsLock = true; //stop firing
			cicadaMovelocked = true; //stop cicada moving.
			UIGrowth.UIGrowthSinglton.hideButton();
			UIGrowth.UIGrowthSinglton.boxSquare();
			UIGrowth.UIGrowthSinglton.Grow ("You have unlocked your first ability.\n<b>Vision</b> makes your next 3 shots capable of destroying any enemy regardless of their colour.", new Vector2 (0, 20));
		} else if (tutorialmode && tutorialSeq == 2) {
			colourOverride =staticStatus.allColors[0];
			moverstep = 20; //stop move
			timerFreeze = true; //stop time
			weaponsLock = true; //stop firing
			cicadaMovelocked = true; //stop cicada moving.
			UIGrowth.UIGrowthSinglton.hideButton();
			UIGrowth.UIGrowthSinglton.boxSquare();
			Vector2 v = new Vector2(221,60);
			// When override coordinate 0 is non-zero, the quake message moves from (221,60) to
			// override coordinate 1.
			if (SetScreenRes._rez.getOverrideCoordinates (0) != Vector2.zero) {
				v = SetScreenRes._rez.getOverrideCoordinates (1);
			}
			UIGrowth.UIGrowthSinglton.Grow ("You have unlocked your second ability.\n<b>Quake</b> sends a shock wave from the cicada, all enemies in any line adjacent to the cicada will be destroyed.", v);
		} else if (tutorialmode && tutorialSeq == 3) {
			colourOverride =staticStatus.allColors[0];
			moverstep = 20; //stop move
			timerFreeze = true; //stop time
			weaponsLock = true; //stop firing
			cicadaMovelocked = true; //stop cicada moving.
			UIGrowth.UIGrowthSinglton.hideButton();
			UIGrowth.UIGrowthSinglton.boxSquare();
			UIGrowth.UIGrowthSinglton.Grow ("You have unlocked your final ability.\n<b>Teleport</b> allows you to move to any square unoccupied by an enemy.", new Vector2 (0, 20));
		}

	}


	/// <summary>
	/// Only hides the hourglass images; timerFreeze is set elsewhere, as for stage 0 in
	/// turnoffNormalSpawns.
	/// </summary>
	public void freezeTime(){
		GameTime.gt.hourImage.enabled = false;
		GameTime.gt.hourGlassOutside.enabled = false;
	}

	/// <summary>
	/// Also clears timerFreeze, which freezeTime does not set.
	/// </summary>
	public void unfreezeTime(){
		GameTime.gt.hourGlassOutside.enabled = true;
		GameTime.gt.hourImage.enabled = true;
		TutorialMode.timerFreeze = false;
	}
}
