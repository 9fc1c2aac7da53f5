/*
 * Moves the player piece across a grid in 1.5-unit steps. Move or Rotate sets a target angle, and
 * FixedUpdate turns the piece by Abilities.rotationRate each fixed step until it faces that angle.
 * It then slides the piece along the facing axis from the base position poX/poZ and adds the full
 * step to that base when the slide ends. Base position, grid coordinates, facing flag and shield
 * state are static, so setXY, setOldPos and shield act on one shared piece. DeleteMove cancels a
 * move in progress.
 */
using UnityEngine;
using System;

public class cicada : MonoBehaviour {

	public GameObject myshield;
	private static GameObject sMyShield;

	public int target;
	private int actual;
	public static int cicadapos;
	private float travel;
	private bool moving;
	public static bool foward;
	public static string faceDirection = "Left";
	private static float poX = 0.6f;
	private static float poZ = 0.6f;

	public static bool godmode;
	private static int x;
	private static int y;
	private static int oldx;
	private static int oldy;
	private static bool oldmode;

	private bool cicadahasmoved = false;
	private bool uisteptwoTriggered = false;
	private int tempcicadapos = 0;
	private bool platformswitch = false;
	/// <summary>
	/// Number of fixed steps a 1.5-unit slide takes. For example, movespeed 0.25 gives 6.
	/// </summary>
	private static float movecalc;

	public void Reset(){
		DeleteMove ();
	}
	public static void shield(){
		if (godmode) {
			godmode = false;
		} else if (!godmode) {
			godmode = true;
		}
		checkShieldStatus ();
	}



	/// <summary>
	/// If cicadapos changed mid-slide, the step counts as crossed and its 1.5 shift is kept. Any
	/// unfinished turn is then applied in one rotation, and all movement state is cleared.
	/// </summary>
	public void DeleteMove(){

		if (platformswitch) {
			Delete_CorrectPos ();
		}
		if (actual == 360) {
			actual = 0;
		}

		if (target > actual) {
			actual = target - actual;
			transform.Rotate (0, actual, 0, Space.World);
		} else if (actual > target) {
			actual -= target;
			transform.Rotate (0, -actual, 0, Space.World);
		}

		actual = target;
		travel = 0;
		movecalc = 0;
		foward = false;
		moving = false;

		recalculateMove ();
	}

	/// <summary>
	/// Uses the same angle-to-axis mapping as FixedUpdate: 180 is +Z, 0 is -Z, 90 is -X and 270 is
	/// +X.
	/// </summary>
	private void Delete_CorrectPos(){
		if (actual == 180) {
			poZ = poZ + 1.5f;
		} else if (actual == 0) {
			poZ = poZ - 1.5f;
		} else if (actual == 90) {
			poX = poX - 1.5f;
		} else if (actual == 270) {
			poX = poX + 1.5f;

		}
		platformswitch = false;
	}

	public static void recalculateMove(){

		// Must run again whenever Abilities.movespeed changes, or slides stop short of or beyond
		// 1.5 units.
		movecalc = 1.5f/Abilities.movespeed;
	}

	public static void setlocalpos(){

		// Grid deltas scaled by 1.5. For example, old (2,3) to new (4,3) gives shiftX 3, so poX
		// grows by 3.
		float shiftX = (oldx - x)*-1.5f;
		float shiftY = (y - oldy)*-1.5f;

		poX = poX + shiftX;
		poZ = poZ + shiftY;

	}

	public static void setOldPos(){
		oldx = x;
		oldy = y;
		// oldmode makes the next setXY apply the grid shift exactly once.
		oldmode = true;
	}

	public static void tutorialShield(){
		if (TutorialMode.tutorialmode) {
			godmode = false;
		}
		checkShieldStatus ();
	}

	// Use this for initialization
	void Start () {
		// Outside the tutorial, a run with lives left starts shielded.
		if (staticStatus.lives > 0 && !godmode && !TutorialMode.tutorialmode) {
			godmode = true;
		}
		
		movecalc = 1.5f/Abilities.movespeed;
		cicada.poX = 0.6f;
		cicada.poZ = 0.6f;
		sMyShield = myshield;
		checkShieldStatus ();

	}

	/// <summary>
	/// Relies on Start having stored the shield object in sMyShield.
	/// </summary>
	private static void checkShieldStatus(){
		if (godmode) {
			sMyShield.SetActive (true);
		} else if (!godmode) {
			sMyShield.SetActive (false);
		}
	}

	void FixedUpdate () {
		if (GameTime.halted () == 0) {
			//move right
			if (target > actual && !foward) {
				transform.Rotate (0, Abilities.rotationRate, 0, Space.World);
				actual = actual + Abilities.rotationRate;
			}
			//move left
			else if (target < actual && !foward) {
				transform.Rotate (0, -Abilities.rotationRate, 0, Space.World);
				actual = actual - Abilities.rotationRate;

			} else if (target == actual && moving) {
				// Rotate uses 360 only for the duration of a turn; it is folded back to 0 here so
				// the 0-degree cases below match.
				if (actual == 360) {
					actual = 0;
					target = 0;
				}
				Move (actual);
			}
			// travel counts fixed steps, so the offset movespeed*travel reaches 1.5 when travel
			// equals movecalc. At movespeed 0.25 that is travel 6.
			if (foward && travel <= movecalc) {
				// Records that cicadapos changed during this slide, so DeleteMove knows the step
				// was crossed.
				if(!platformswitch && cicadapos!=tempcicadapos){
					platformswitch = true;
				}
				if (actual == 180) {
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, poZ + (Abilities.movespeed * travel));
				} else if (actual == 0) {
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, poZ - (Abilities.movespeed * travel));
				} else if (actual == 90) {
					transform.localPosition = new Vector3 (poX - (Abilities.movespeed * travel), transform.localPosition.y, transform.localPosition.z);
				} else if (actual == 270) {
					transform.localPosition = new Vector3 (poX + (Abilities.movespeed * travel), transform.localPosition.y, transform.localPosition.z);
				}
				travel = travel + 1;

				if(TutorialMode.tutorialmode && UIGrowth.UIGrowthSinglton.uiStep == 2 && !uisteptwoTriggered){
					uisteptwoTriggered = true;
					UIGrowth.UIGrowthSinglton.Shrink ();
				}
			} else if (foward && travel >= movecalc) {
				// Adds the whole 1.5 to the base so the next move starts from the exact cell
				// rather than the last interpolated point.
				if (actual == 180) {
					poZ = poZ + 1.5f;
				} else if (actual == 0) {
					poZ = poZ - 1.5f;
				} else if (actual == 90) {
					poX = poX - 1.5f;
				} else if (actual == 270) {
					poX = poX + 1.5f;
							
				}
				soundFXManager._soundFXManger.stopSound (4);
				foward = false;
				platformswitch = false;
				travel = 0;
				if( TutorialMode.tutorialmode & TutorialMode.timerFreeze){
					tutorialMove();
				}

			}

		}

		
	}

	private void tutorialMove(){
		if (TutorialMode.tutorialmode && TutorialMode.timerFreeze && !cicadahasmoved) {
			cicadahasmoved = true;
			TutorialMode.cicadaMovelocked = true;
			UIGrowth.UIGrowthSinglton.Grow ("Your number of Lives are shown here. If an enemy hits you your number of lives will decrease and all surrounding enemies will be destroyed.", new Vector2 (-137, -18), false, true);
		}
	}

	public void Move(int angle){

		moving = false;
		soundFXManager._soundFXManger.playSound (4, true);

		// Already facing the angle, so the slide starts, and cicadapos is remembered to detect a
		// cell change.
		if (actual == angle) {
			foward = true;
			tempcicadapos = cicadapos;
		} else if (angle != actual) {
			Rotate(angle);
		}



	}

	//process rotation to correct the startig point and end point angles
	public void Rotate(int angle){

		// Keeps turns short. From 270, target 0 becomes 360, a +90 turn. From 0 toward 270, actual
		// becomes 360, so the turn is -90. The equality checks in FixedUpdate need rotationRate to
		// land exactly on target.
		if (angle == 0 && actual > 180) {
			angle = 360;
			target = angle;
		} else if (angle == 270 && actual < 90) {
			actual = actual + 360;
			target = angle;
		} else {
			target = angle;
		}

		moving = true;
	}

	//decodes and posts coordinate information
	public static void setXY(int pos){
		
		cicadapos = pos;
		string mag = staticStatus.retrievesMagnetude (pos);
		// The string is split on a comma into x and y; a failed parse leaves that coordinate at 0.
		string[] myx_y = mag.Split ( new char[] {','});
		Int32.TryParse(myx_y[0], out x);
		Int32.TryParse (myx_y [1], out y);
		if (oldmode) {
			setlocalpos ();
			oldmode = false;
		}
	}

	public static int getX(){
		return x;
	}

	public static int getY(){
		return y;
	}


	public int explodeX(){
		return x;

	}
	public int explodeY(){
		return y;

	}

	public static void boomer(){
		touch.mineme(cicadapos + 1);
		touch.mineme(cicadapos - 1);
		touch.mineme(cicadapos + 8);
		touch.mineme(cicadapos - 8);
	}

	public int returnPos(){
		return cicadapos;
	}
		

}
