/*
 * Drives the turn timer that moves enemies toward the cicada. Update measures the time since
 * timeSnap, drains the hourglass and, once a turn length has passed, calls moveThem. moveThem
 * ranks enemies by distance, and checkMoves steps each one cell closer. A static halt code freezes
 * the timer, turns the hourglass green and slows time until it returns to 0. Start copies
 * inspector references into static fields, so the static helpers work only after Start has run.
 * Awake and Start also apply tutorial-specific objects and turn lengths.
 */
using UnityEngine;
using UnityEngine.UI;



public class GameTime : MonoBehaviour {
	private float fulltime;
	private float timeSnap;
	private float timeDiff;

	public static GameTime gt;
	private static float abTime;
	private static float abSnap;
	private static float abLength;

	public bool HardCoreMode;
	public GameObject StartRings;
	public GameObject EndRings;
	public GameObject optionsmenu;
	public static GameObject soptionsmenu;
	public GameObject UIwaveComplete;
	public static GameObject sWaveComplete;
	public static GameObject sStartRings;
	public static GameObject sEndRings;
	/// <summary>
	/// Halt code: 0 running, 1 timed halt that ends on its own, 2 or 3 halts that end only through
	/// continueEnemies.
	/// </summary>
	private static int injunction;
	private GameObject[] allEnemies;
	private int[] magnatudes;
	public GameObject endgameScreen;
	public GameObject optionsScreen;
	public GameObject tutorialComplete;
	public static GameObject stutorialComplete;
	public static GameObject sEndgameScreen;
	public static GameObject sOptionsScreen;
	public static GameObject sEndgameExpertScreen;
	public GameObject endgameExpertScreen;
	public GameObject ScoreUI;
	public static GameObject sScoreUI;
	public GameObject tickTockCube;
	public static GameObject sTickTockCube;
	public Scrollbar sb;
	private static Scrollbar sSb;
	public GameObject gameOver;
	public static GameObject sGameOver;
	public GameObject tutGameOver;
	public static GameObject sTutGameOver;
	public GameObject[] tutorialStart = new GameObject[9];
	public GameObject[] tutorialVision = new GameObject[3];
	public GameObject[] tutorialQuake = new GameObject[14];
	public GameObject eyepic;
	public GameObject shockpic;
	public GameObject telepic;
	public Image hourImage;
	public Image hourGlassOutside;
	public Material vines;
	private static Material sVines;
	/// <summary>
	/// The green channel is 138/255, about 0.54.
	/// </summary>
	private Color darkgreen = new Color(0f, 138/255f, 0f);
	public GameObject laser1;
	public GameObject laser2;
	public static GameObject slaser1;
	public static GameObject slaser2;
	public GameObject visionStartTile;
	public GameObject fader;
	public static GameObject sfader;
	public GameObject[] gameOverHC = new GameObject[5];
	public static GameObject[] sGameOverHC;

	private float hourGlassCut;
	private float hourGlass;

	private bool colorChangeReq;

	/// <summary>
	/// These are shared materials, so every renderer using them changes colour too.
	/// </summary>
	public static void colorVines(Color c){

		sVines.color = c;
		slaser1.GetComponent<MeshRenderer> ().sharedMaterial.color = c;
		slaser2.GetComponent<MeshRenderer> ().sharedMaterial.color = c;

	}

	private float lerpconvert;
	private Color lerpcolor;

	public bool colourFade;

	/// <summary>
	/// Sets the start colour; FixedUpdate then calls lerpme, which fades it toward white.
	/// </summary>
	public void colorVinesLerp(Color c){

		lerpcolor = c;
		lerpconvert = 0f;
		colourFade = true;
	}

	void Awake(){
		if (TutorialMode.tutorialmode == true) {
			switch (TutorialMode.tutorialSeq) {
			case 0:
				{
				
					foreach (GameObject g in tutorialStart) {
						g.SetActive (true);
					}
					break;
				}
			case 1: 
				{
					foreach (GameObject g in tutorialVision) {
						g.SetActive (true);
					}

					break;
				}
			case 2:
				{
					foreach (GameObject g in tutorialQuake) {
						g.SetActive (true);
					}
					break;
				}
			case 3:
				{
					foreach (GameObject g in tutorialVision) {
						g.SetActive (true);
					}
					
					break;
				}
			}
		}
	}
	private void lerpme(){

		// At 0.04 per fixed step, the fade takes about 25 FixedUpdate calls to reach white.
		lerpconvert += 0.04f;
		sVines.color = Color.Lerp (lerpcolor, Color.white, lerpconvert);
		slaser1.GetComponent<MeshRenderer> ().sharedMaterial.color = Color.Lerp (lerpcolor, Color.white, lerpconvert);
		slaser2.GetComponent<MeshRenderer> ().sharedMaterial.color = Color.Lerp (lerpcolor, Color.white, lerpconvert);
		mainCamLaser.sMushLight.GetComponent<SpriteRenderer> ().color = Color.Lerp (lerpcolor, Color.white, lerpconvert);
		mainCamLaser.sMushLight2.GetComponent<SpriteRenderer> ().color = Color.Lerp (lerpcolor, Color.white, lerpconvert);
		if (lerpconvert >= 1f) {
			colourFade = false;
		}
	}



	void FixedUpdate(){
		if (colourFade) {
			lerpme ();
		}
	}

	 /// <summary>
	 /// The bar shows the fraction of experience gained; for example, 30 of 120 gives 1/120*30 =
	 /// 0.25. The 1f keeps the division in floating point.
	 /// </summary>
	 public static void updatedLevelBar(){
		int expToLevel = Abilities.getExp ();
		int expNeeded = Abilities.getExpReq();
		sSb.size = 1f / expNeeded * expToLevel;
	}

	public static void haltEnemies(bool selector){

		if (selector) {
			injunction = 2;
		} else if (!selector) {
			injunction = 3;
		}


	}

	/// <summary>
	/// Timed halt measured with fixedTime, which Update compares against abLength.
	/// </summary>
	public static void haltEnemies(float length){

		injunction = 1;
		abSnap = Time.fixedTime;
		abLength = length;
	}

	public static void continueEnemies(){

		injunction = 0;
	}

	public static bool enemiesHalted(){

		bool b = false;
		if (injunction != 0) {
			b = true;
		}

		return b;
	}

	public static int halted(){

		return injunction;
	}

	/// <summary>
	/// Unlike MinnowReset, this also pauses the game, clears the cicada's move, and resets the
	/// tutorial and music.
	/// </summary>
	public static void MasterReset()
	{
		Abilities.Reset ();
		staticStatus.pauseGame ();
		laser.Reset ();
		spawner.Reset ();
		staticStatus.Reset ();
		mainCamLaser.sCic.GetComponent<cicada> ().DeleteMove ();
		TutorialMode.Reset ();
		MusicSelector._musicSelector.reset ();

	}
	public static void MinnowReset()
	{

		laser.Reset ();
		spawner.Reset ();
		staticStatus.Reset ();
		Abilities.Reset ();

	}

	private static void Reset(){

	}

	private void neverCalled(){

		Handheld.Vibrate();

	}
	
	// Use this for initialization
	void Start () {
		MusicSelector._musicSelector.unpauseMusic ();

		slaser1 = laser1;
		slaser2 = laser2;
		// Kept so the static pMoveThem can reach this instance.
		gt = this.gameObject.GetComponent<GameTime> ();
		sStartRings = StartRings;
		sEndRings = EndRings;
		sEndgameScreen = endgameScreen;
		sOptionsScreen = optionsScreen;
		timeSnap = Time.time;
		// The turn shortens by 0.17 s per wave: wave 1 gives 10 s and wave 10 gives 8.47 s.
		// hourGlassCut makes the fill fall from 0.95 to 0.05 over one turn.
		timeDiff = 10.17f - staticStatus.wave * 0.17f;
		hourGlassCut = 0.9f / timeDiff;
		sEndgameExpertScreen = endgameExpertScreen;
		soptionsmenu = optionsmenu;
		sWaveComplete = UIwaveComplete;
		sScoreUI = ScoreUI;
		sScoreUI.GetComponent<Text> ().text = staticStatus.score.ToString ();
		sGameOverHC = gameOverHC;
		stutorialComplete = tutorialComplete;
		sTickTockCube = tickTockCube;
		sSb = sb;
		sVines = vines;
		sfader = fader;
		sGameOver = gameOver;
		sTutGameOver = tutGameOver;
		updatedLevelBar ();
		// Abilities that are not active are tinted red.
		if (Abilities.visionActive == false) {
			eyepic.GetComponent<Renderer> ().material.color = Color.red;
		}
		if (Abilities.earthActive == false) {
			shockpic.GetComponent<Renderer> ().material.color = Color.red;
		}
		if (Abilities.teleportActive == false) {
			telepic.GetComponent<Renderer> ().material.color = Color.red;
		}
		// Tutorial step 1 uses 10 s turns and step 3 uses 3 s; other steps keep the length derived
		// from the wave.
		if (TutorialMode.tutorialmode) {
			switch (TutorialMode.tutorialSeq) {
			case 1:
					overRideTime(10f);
				break;
			case 2:
				break;
			case 3:
					overRideTime(3f);
					break;
			}
		
		}


	}

	private void overRideTime(float newTime){
		timeDiff = newTime;
		hourGlassCut = 0.9f/ timeDiff;
	}

	private void setHourColor(Color c){
		hourImage.color = c;
	}
	 
	void MixHourGlass(){
		hourImage.fillAmount = (hourGlass);

	}

	// Update is called once per frame
	void Update () {


		if (injunction == 0) {


			// In tutorial mode, timerFreeze stops the hourglass.
			if (TutorialMode.timerFreeze == false || TutorialMode.tutorialmode == false) {
			fulltime = Time.time - timeSnap;
				hourGlass = 1 - ((fulltime * hourGlassCut) + 0.05f);


				MixHourGlass ();
				// colorChangeReq records that halt visuals were applied, so the first running
				// frame restores red and normal time once.
				if (colorChangeReq && injunction == 0) {
					colorChangeReq = false;
					setHourColor (Color.red);
					timeDialation.normal ();
				}
			}

		}
		if (injunction != 0) {
			// Moving timeSnap forward keeps fulltime frozen at its last value, so the turn resumes
			// where it stopped.
			timeSnap = Time.time - fulltime;

			if (colorChangeReq == false) {
				colorChangeReq = true;
				setHourColor (darkgreen);
				timeDialation.slow ();
			}

		} else if (injunction == 0 && TutorialMode.tutorialmode && TutorialMode.timerFreeze) {
			timeSnap = Time.time;
			abSnap = Time.time;

		}
		if (injunction == 1) {
			abTime = Time.fixedTime - abSnap;
			if (abTime > abLength) {
				continueEnemies ();
			}
			
		}
		// At the end of a turn the timer restarts before enemies move.
		if (fulltime > timeDiff && injunction == 0) {
			timeSnap = Time.time;
			moveThem();
		}
	}

	/// <summary>
	/// Outside tutorial mode this does nothing.
	/// </summary>
	public static void pMoveThem(){

		if (TutorialMode.tutorialmode) {
			gt.moveThem ();
		}

	}

	/// <summary>
	/// Sets the position directly and flags the move, without the collision check in checkMoves.
	/// </summary>
	public static void overRideMove(int x, int y, GameObject g){

		g.GetComponent<Enemy> ().setX (x);
		g.GetComponent<Enemy> ().setY (y);
		g.GetComponent<Enemy> ().move = true;
	}

	/// <summary>
	/// Distance is |(ex+ey) - (cx+cy)|. For example, an enemy at (2,5) and the cicada at (4,1) give
	/// |7-5| = 2. The index advances even for null slots, so scores stay aligned with the enemy
	/// array.
	/// </summary>
	private void moveThem(){
		
		int cicx;
		int cicy;
		int cicMag;
		int enemx;
		int enemy;
		int dif;
		cicx = cicada.getX ();
		cicy = cicada.getY ();
		cicMag = cicx + cicy;
		int redifinement = 0;
		allEnemies = EnemyController.EC.Enemies;
		if (magnatudes == null) {
			System.Array.Resize (ref magnatudes, allEnemies.Length);
		}
		foreach (GameObject g in allEnemies) {
			if (g != null) {
				enemx = g.GetComponent<Enemy> ().getX ();
				enemy = g.GetComponent<Enemy> ().getY ();
				enemx = enemx + enemy;
				dif = diff (enemx, cicMag);
				magnatudes [redifinement] = dif;
			}
			redifinement += 1;
		}
		rankList (magnatudes, allEnemies);
	}

	/// <summary>
	/// Bubble sort, ascending, that swaps enemies alongside their scores and repeats until a pass
	/// makes no swap. Nearer enemies therefore move first and claim cells before farther ones.
	/// </summary>
	private void rankList(int[] mag, GameObject[] g){
		bool unordered = false;
		while (unordered == false) {
			unordered = true;
			for (int i = 0; i < mag.Length - 1; i++) {
				if (mag [i] > mag [i + 1]) {
					unordered = false;
					int change = mag [i];
					GameObject flip = g [i];
					mag [i] = mag [i + 1];
					g [i] = g [i + 1];
					mag [i + 1] = change;
					g [i + 1] = flip;
				}
			}
		}
		checkMoves (g);
	}

	/// <summary>
	/// Inactive enemies (activea 0) store their coordinates and are parked at 999,999 so they block
	/// no cell. Active enemies step along the axis with the larger gap, and ties go to y. For
	/// example, an enemy at (3,7) and the cicada at (5,2) give dx 2 and dy 5, so y becomes 6 if
	/// that cell is free.
	/// </summary>
	void checkMoves(GameObject[] g){

		int xCheck = cicada.getX ();
		int yCheck = cicada.getY ();
		int lastOne = 0;
		for (int x = 0; x < g.Length; x++) {
			if (g [x] != null) {
				if (g [x].GetComponent<Enemy> ().activea == 0) {
				
					g [x].GetComponent<Enemy> ().setTempXY ();
					g [x].GetComponent<Enemy> ().setX (999);
					g [x].GetComponent<Enemy> ().setY (999);
				} else if (g [x].GetComponent<Enemy> ().activea == 1) {
					// lastOne is one past the index of the last active enemy in ranked order.
					lastOne = x + 1;
					int tempx = g [x].GetComponent<Enemy> ().getX ();
					int tempy = g [x].GetComponent<Enemy> ().getY ();
					if (diff (tempx, xCheck) <= diff (tempy, yCheck)) {
						int result = intializeMove ('y', tempy, tempx, tempy, yCheck, g);
					
						if (result != -1) {
							g [x].GetComponent<Enemy> ().setY (result);
						}
					} else if (diff (tempx, xCheck) > diff (tempy, yCheck)) {
						int result = intializeMove ('x', tempx, tempx, tempy, xCheck, g);
						if (result != -1) {
							g [x].GetComponent<Enemy> ().setX (result);
						} 
					}
				}
			}
		}
		// Every non-null enemy, parked ones included, is flagged to move. In hard mode the
		// farthest active one also gets theLastOne.
		for (int x = 0; x < g.Length; x++) {
			if (g [x] != null) {
				g [x].GetComponent<Enemy> ().move = true;
				if (Abilities.hardisinuse && x == lastOne - 1) {
					g [x].GetComponent<Enemy> ().theLastOne ();
				}
			}
		}

		// The tick sound plays only while no end screen is showing and enemies remain.
		if(sGameOver.activeInHierarchy == false && sWaveComplete.activeInHierarchy == false && sTutGameOver.activeInHierarchy == false){ 
			if(staticStatus.remaining >0){ 
				soundFXManager._soundFXManger.playSound(6);}
			}



	}

	/// <summary>
	/// Moves the enemy's coordinate one step toward the cicada's. The result is -1 if any enemy
	/// already occupies the target cell. If the values are equal, the candidate is the enemy's own
	/// cell, so the result is also -1.
	/// </summary>
	private int intializeMove(char coord, int gv, int vx, int vy, int cv, GameObject[] g){
		if (gv > cv) {
			 if(coord == 'y') {
				vy = vy - 1;
			}else if(coord == 'x') {
				vx = vx - 1;
			}
		} else if (cv > gv) {
			if(coord == 'y') {
				vy = vy + 1;
			}else if(coord == 'x') {
				vx = vx + 1;
			}
		}
		bool clearToMove = true;
		for (int x = 0; x < g.Length; x++) {
			if (g [x] != null) {
				int temp_x = g [x].GetComponent<Enemy> ().getX ();
				int temp_y = g [x].GetComponent<Enemy> ().getY ();
				if (temp_x == vx && temp_y == vy) {
					clearToMove = false;
				}
			}

		}
		if (clearToMove) {
			if (coord == 'y') {
				return (vy);
			} else if (coord == 'x') {
				return (vx);
			}
		}
		return (-1);
	}

	/// <summary>
	/// Absolute difference of a and b.
	/// </summary>
	int diff (int a, int b)
	{
		int d = 0; 
		if (a >= b) {
			d = a - b;
		} else if (b > a) {
			d = b - a;
		
		}
		return d;
	}



}
