/*
 * Holds the game's shared static state (sound settings, score, wave, lives, the 8x8 board
 * numbering and the pause flag) and drives the weapon colour. Start caches scene objects, colours
 * and laser textures. Later static calls such as fireweapon and updateLives read those cached
 * objects, so they depend on Start having run. intialize numbers the board and picks a first
 * colour. Each fireweapon then draws a new colour from the active enemies, tints the lights and
 * lasers, and maps that colour to a laser texture through colourToNo.
 */
using UnityEngine;
using UnityEngine.UI;


public class staticStatus : MonoBehaviour {

	public UnityEngine.UI.Text endGameNum;
	public UnityEngine.UI.Text expertEndGameNum;
	/// <summary>
	/// Start copies these into sEnemyMats so that static code can reach the materials assigned on
	/// this component.
	/// </summary>
	public Material[] enemyMats = new Material[6];
	public static int music = 1;
	public static int vibrate = 1; 
	public static int soundfx = 1;
	public static int graphicQuality = 0;

	public static int lives = 0;
	public static int missed = 0;
	public static bool checkLevel = false;
	
	public static int currentPosition = -1;	// position which stores the cicada's current state if move true then it moves when adjacent is clicked and then sets to false
	public static int score = 0;
	public static int wave = 1;
	public static float projectileSpeed =  0.60f;
	public static double startWaveXP;
	public static double oldReqXp;
	public static int startWaveCLevel;
	public static int startPoints;
	public static int boom;
	public static Vector3 target;
	public static GameObject GOTarget;
	/// <summary>
	/// Indexed [row, column]. intialize fills indexes 1 to 8 with tile numbers 1 to 64, and row 0
	/// and column 0 stay unused.
	/// </summary>
	public static int[,] gameGrid = new int[9,9];
	private static bool gamepaused = false;//if game is paused
	public static int remaining =0;
	
	public static Color greenTile = new Color (0f,0.8666667f,0.03921569f); //00DD0AFF

	public static Color blueTile = new Color (0f,0.68235296f,0.9372549f);//00abefff;


	/// <summary>
	/// Indexed 0 to 5 in the same order as laserTextures, so the index that colourToNo returns also
	/// selects the matching laser texture.
	/// </summary>
	public static Color[] allColors = new Color[6];
	
	static Color black;
	static Color blueBird;
	static Color foxOrange;
	static Color greenLizard;
	static Color greyWolf;
	static Color manRed;
	static Color waspYellow;
	
	public static Material[] sEnemyMats;
	public static Texture2D[] laserTextures = new Texture2D[6]; //Blue,Black,Green,Grey,Red,Yellow; 

	
	public static Color weaponColour = new Color();

	private static GameObject mushLight;
	private static GameObject mushLight2;
	private static GameObject mushFloor;
	public static GameObject newMushroom;
	private static GameObject laser1;
	private static GameObject laser2;
	
	private static Texture2D tblueBird;
	private static Texture2D tfoxOrange;
	private static Texture2D tgreenLizard;
	private static Texture2D tgreyWolf;
	private static Texture2D tmanRed;
	private static Texture2D twaspYellow;
	
	private static Texture2D wtblueBird;
	private static Texture2D wtfoxOrange;
	private static Texture2D wtgreenLizard;
	private static Texture2D wtgreyWolf;
	private static Texture2D wtmanRed;
	private static Texture2D wtwaspYellow;
	private static Texture2D wtblack;
	
	private static Texture2D tRedLaser;
	private static Texture2D tBlackLaser;
	private static Texture2D tBlueLaser;
	private static Texture2D tGreenLaser;
	private static Texture2D tGreyLaser;
	private static Texture2D tYellowLaser;
	
	private static float r;//tmp float
	private static float b; //tmp float
	private static float g; //tmp float
	private static float r1;//tmp float
	private static float b1; //tmp float
	private static float g1; //tmp float

	/// <summary>
	/// Scratch array of active enemies shared by both colour pickers. On first use it is sized 48
	/// in hard mode or 28 otherwise, and ExitToMenuReset clears it so the next game sizes it again.
	/// </summary>
	private static GameObject[] refined;
	
	/// <summary>
	/// Scans rows and then columns from 1 and returns {row, column} of the first cell holding
	/// floorNumber, or {0,0} if no cell matches. For example, after intialize a floorNumber of 11
	/// gives {2,3}.
	/// </summary>
	public static int[] retrievesMagnetude(int floorNumber, bool overide)
	{
		int[] returner = new int[2];
		
		for(int i = 1; i < 9; i ++)
		{
			for(int k = 1; k < 9; k ++)
			{
				if(gameGrid [i,k] == floorNumber)
				{
					returner[0] = i;
					returner[1] = k;
					return returner ;
				}
			}
		}
		return returner;
	}
	
	

	private static GameObject txtLives;
	private static GameObject txtWave;

	/// <summary>
	/// Stays true unless pauseGame itself switched the tutorial growth component on, so that
	/// unpausing turns off only what pausing turned on.
	/// </summary>
	static bool tempGR = true;

	/// <summary>
	/// Adds 2 points per wave, or 2*(wave+750) in hard mode, so wave 3 gives 6 or 1506. Experience
	/// is added only while the level is at most 39, and the level bar is refreshed only below 39.
	/// </summary>
	public static void increaseScore()
	{
		int value = 2 * wave;
		
		if ( Abilities.hardisinuse ) {
			
			value = 2 * (wave + 750);
			
		}
		
		score += value;
		
		GameTime.sScoreUI.GetComponent<UnityEngine.UI.Text> ().text = score.ToString();
		if(Abilities.getCicadaLevel() <= 39)
		{
			Abilities.addExp();
			if(Abilities.getCicadaLevel() < 39 )
			{
				GameTime.updatedLevelBar();
			}
		}
	}
	
	/// <summary>
	/// Starts a new run. wave is 0 in the tutorial and 1 otherwise. The current experience, level,
	/// experience requirement and talent points are recorded as this wave's starting values.
	/// </summary>
	public static void Reset()
	{
		remaining = 0;	
		missed=0;		
		currentPosition =-1; // position which stores the cicada's current state if move true then it moves when adjacent is clicked and then sets to false
		score =0; 
		if (!TutorialMode.tutorialmode)
		{
			wave=1;
		}
		else if (TutorialMode.tutorialmode)
		{	 
			wave = 0;
		}
		projectileSpeed =  0.6f;
		remaining = 0;
		gamepaused = false;

		lives = 0;
		startWaveXP = Abilities.getExp();
		startWaveCLevel = Abilities.getCicadaLevel();
		oldReqXp = Abilities.getExpReq();
		startPoints = Abilities.getTalents();
	}
	
	/// <summary>
	/// The static colours, textures and scene objects are assigned here, and fireweapon,
	/// updateLives and the colour lookups all read them.
	/// </summary>
	void Start () {
		
		sEnemyMats = enemyMats;
		boom = 0;
		
		// black is built field by field on the default struct rather than through a constructor,
		// so its alpha has to be set to 1 explicitly.
		black.r = 0.06666667f;
		black.g = 0.06666667f;
		black.b = 0.06666667f;
		black.a = 1;
		
		blueBird = new Color (0.27f, 0.44f, 0.73f);
		greenLizard = new Color (0.06666667f, 0.6431373f, 0f);
		greyWolf = new Color (0.43137255f, 0.11764706f, 0.5882353f);
		manRed = new Color (0.62f, 0.05f, 0.05f);
		waspYellow = new Color (0.85f, 0.78f, 0.5f);
		
		// This order must match laserTextures below, because fireweapon uses the index from
		// colourToNo on both arrays.
		allColors[0] = blueBird;
		allColors[1] = black;
		allColors[2] = greenLizard;
		allColors[3] = greyWolf;
		allColors[4] = manRed;
		allColors[5] = waspYellow;
		
		tRedLaser = (Texture2D)Resources.Load ("RedLaser", typeof(Texture2D));
		tBlackLaser= (Texture2D)Resources.Load ("BlackLaser", typeof(Texture2D));
		tBlueLaser= (Texture2D)Resources.Load ("BlueLaser", typeof(Texture2D));
		tGreenLaser = (Texture2D)Resources.Load ("GreenLaser", typeof(Texture2D));
		tGreyLaser= (Texture2D)Resources.Load ("GreyLaser", typeof(Texture2D));
		tYellowLaser = (Texture2D)Resources.Load ("YellowLaser", typeof(Texture2D));
		
		laserTextures [0] = tBlueLaser;
		laserTextures [1] = tBlackLaser;
		laserTextures [2] = tGreenLaser;
		laserTextures [3] = tGreyLaser;
		laserTextures [4] = tRedLaser;
		laserTextures [5] = tYellowLaser;
		
		
		laser1 = GameObject.FindWithTag("_laser1");
		laser2 = GameObject.FindWithTag("_laser2");
		
		mushLight = GameObject.FindWithTag ("mushLight");
		mushLight2 = GameObject.FindWithTag ("mushLight2");
		
		txtLives = GameObject.FindWithTag ("txtLives");
		txtWave = GameObject.FindWithTag ("txtWave");
		
		weaponColour = Color.black;
		wavesAndLives ();
		startWaveXP = Abilities.getExp();
		startWaveCLevel = Abilities.getCicadaLevel();
		oldReqXp = Abilities.getExpReq();
		startPoints = Abilities.getTalents();
		
		if(soundfx == 0)
		{
			//Identifiers for sound off;
			GameObject.FindGameObjectWithTag ("ClickSound").GetComponent<AudioSource> ().mute = true;
		}
	}

	/// <summary>
	/// Shows lives with at least two digits, so 5 shows as "05" and 12 as "12".
	/// </summary>
	public static void updateLives()
	{
		if (lives<10)
		{
			txtLives.GetComponent<TextMesh>().text="0"+lives.ToString();
		}
		else if (lives >= 10)
		{
			txtLives.GetComponent<TextMesh>().text= lives.ToString();
		}
	}

	/// <summary>
	/// The in-game label shows the wave as two digits over /50, so wave 7 gives "07/50". Both
	/// end-game texts get the two digits alone, and the lives label is then written the same way as
	/// in updateLives.
	/// </summary>
	void wavesAndLives()
	{
		string s = "/50";
		
		if (wave<10)
		{
			txtWave.GetComponent<TextMesh>().text="0"+wave.ToString()+s;
			endGameNum.text = "0"+wave.ToString();
			expertEndGameNum.text = "0"+wave.ToString();
		}
		else if (wave>=10)
		{
			txtWave.GetComponent<TextMesh>().text= wave.ToString()+s;
			endGameNum.text = wave.ToString();
			expertEndGameNum.text = wave.ToString();
		}
		
		if (lives<10)
		{
			txtLives.GetComponent<TextMesh>().text="0"+lives.ToString();
		}
		else if (lives >= 10)
		{
			txtLives.GetComponent<TextMesh>().text= lives.ToString();
		}
	}
	/// <summary>
	/// Clearing refined lets the next colour pick size it for the mode in use at that time. Because
	/// pauseGame toggles, calling it while paused resumes time and hides the menu.
	/// </summary>
	public static void ExitToMenuReset(){
		refined = null;
		Abilities.hardisinuse = false;
		if (ispaused ()) {
			pauseGame ();		
		}
	}
	/// <summary>
	/// Returns the tutorial override when the tutorial has colour locked. Otherwise it gathers
	/// every enemy whose activea is 1 into refined and returns the shade of one chosen at random.
	/// Unlike randomizeWeapon, it ignores shields.
	/// </summary>
	static Color firstRandomWeapon ()
	{
		Color choice = black;
		if (TutorialMode.tutorialmode && TutorialMode.colourLock)
		{
			choice = TutorialMode.colourOverride;
		}
		else if (!TutorialMode.tutorialmode || !TutorialMode.colourLock){
			GameObject[] workingEnemies = GameObject.FindGameObjectsWithTag("enemy");
		
			if (refined == null)
			{
				if(Abilities.hardisinuse){
					System.Array.Resize(ref refined, 48);
				}
				else if(!Abilities.hardisinuse){
					System.Array.Resize(ref refined, 28);
				}
			}
		
			int refinedSelector = 0;
			foreach(GameObject i in workingEnemies)
			{
				if(i.GetComponent<Enemy>().activea == 1)
				{
					refined[refinedSelector] = i;
					refinedSelector +=1;
				}
			}
		
			// Random.Range on ints excludes the upper bound, so the pick is an index from 0 to
			// refinedSelector-1 among the slots just filled.
			int choiceofenemy = Random.Range(0, refinedSelector);
		int testsquare = 0;
		
		// Walks the whole array and takes the entry whose position equals the chosen index.
		foreach(GameObject i in refined)
		{
			if (testsquare == choiceofenemy)
			{
				choice = i.GetComponent<Enemy>().shade;	
			}
			testsquare +=1;
		}
		}
		return choice;
	}

	/// <summary>
	/// Uses the same selection as firstRandomWeapon, except that in shield mode only enemies whose
	/// shield is on qualify, and the result is the shield's colour instead of the enemy shade.
	/// </summary>
	public static Color randomizeWeapon()
	{
		Color choice = black;
		if (TutorialMode.tutorialmode && TutorialMode.colourLock)
		{
			choice = TutorialMode.colourOverride;
		}
		else if (!TutorialMode.tutorialmode || !TutorialMode.colourLock)
		{
			GameObject[] workingEnemies = GameObject.FindGameObjectsWithTag("enemy");
		
			if (refined == null)
			{
				if(Abilities.hardisinuse){
					System.Array.Resize(ref refined, 48);
				}
				else if(!Abilities.hardisinuse){
					System.Array.Resize(ref refined, 28);
				}
			}
		
			int refinedSelector = 0;
			foreach(GameObject i in workingEnemies){
				if(i.GetComponent<Enemy>().activea == 1){
					if(!ExpertControl.shieldMode() || (ExpertControl.shieldMode() && i.GetComponentInChildren<shields>().isShieldOn())){
						refined[refinedSelector] = i;
						refinedSelector +=1;
					}
				}
			}
		
			int choiceofenemy = Random.Range(0, refinedSelector);
			int testsquare = 0;
		
			foreach(GameObject i in refined)
			{
				if (testsquare == choiceofenemy)
				{
					if(!ExpertControl.shieldMode()){
						choice = i.GetComponent<Enemy>().shade;
					}
					else if(ExpertControl.shieldMode()){
						choice = i.GetComponentInChildren<shields>().getShieldColor();
					}
				}
				testsquare +=1;
			}
		}
		return choice;	
	}
	
	/// <summary>
	/// Numbers the board row by row as 8*(x-1)+z. For example, x=2 and z=3 give 16-5=11, so the
	/// cells run from 1 to 64.
	/// </summary>
	public static void intialize()
	{
		weaponColour = firstRandomWeapon();
		
		for (int x = 1; x < 9; x ++)
		{
			for (int z = 1; z < 9; z++)
			{
				gameGrid [x,z] = (x*8)-(8-z);
			}
		}
	}
	
	/// <summary>
	/// String form of the lookup above: returns "row,column" (for example "2,3" for 11), or an
	/// empty string when no cell matches.
	/// </summary>
	public static string retrievesMagnetude(int floorNumber)
	{
		string returner;
		
		for(int i = 1; i < 9; i ++)
		{
			for(int k = 1; k < 9; k ++)
			{
				if(gameGrid [i,k] == floorNumber)
				{
					returner = i + "," + k;
					return returner ;
				}
			}
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Draws a new colour and applies it to the vines, both mushroom lights and both lasers. Each
	/// laser's texture is looked up through the index from colourToNo.
	/// </summary>
	public static void fireweapon()
	{
		weaponColour = randomizeWeapon();
		GameTime.colorVines(weaponColour);
		
		mushLight.GetComponent<SpriteRenderer>().color =  weaponColour;
		laser1.GetComponent<LineRenderer>().material.mainTexture = laserTextures[colourToNo(weaponColour)];
		// sharedMaterial changes the material asset itself, so every renderer that uses it takes
		// on this colour.
		laser1.GetComponent<MeshRenderer>().sharedMaterial.color = weaponColour;
		
		mushLight2.GetComponent<SpriteRenderer> ().color = weaponColour;
		laser2.GetComponent<LineRenderer>().material.mainTexture = laserTextures[colourToNo(weaponColour)];
		laser2.GetComponent<MeshRenderer>().sharedMaterial.color = weaponColour;
		
		// While visionshot is above zero, the colour just applied is overridden with black, and
		// both lasers get the red laser texture.
		if(Abilities.visionshot > 0)
		{
			weaponColour = black;
			laser1.GetComponent<LineRenderer>().material.mainTexture = tRedLaser;
			laser1.GetComponent<MeshRenderer>().sharedMaterial.color = black;

			laser2.GetComponent<LineRenderer>().material.mainTexture = tRedLaser;
			laser2.GetComponent<MeshRenderer>().sharedMaterial.color = black;

			mushLight.GetComponent<SpriteRenderer>().color = weaponColour;
			mushLight2.GetComponent<SpriteRenderer> ().color = weaponColour;
		}		
	}

#region Pause
	/// <summary>
	/// Toggles the pause state. Pausing sets timeScale to 0, shows the options menu, pauses the
	/// music and, in the tutorial, enables the growth component if it was off. Resuming restores
	/// timeScale 1 and undoes each of those steps.
	/// </summary>
	public static void pauseGame()
	{
		if (!gamepaused)
		{	
			Time.timeScale = 0;
			gamepaused = true;
			GameTime.soptionsmenu.SetActive(true);
			if (TutorialMode.tutorialmode && !UIGrowth.UIGrowthSinglton.gr.enabled)
			{
				tempGR = false;
				UIGrowth.UIGrowthSinglton.gr.enabled = true;
			}
			MusicSelector._musicSelector.pauseMusic();
		}
		else if (gamepaused == true)
		{
			Time.timeScale = 1;
			gamepaused = false;
			GameTime.soptionsmenu.SetActive(false);
			if (TutorialMode.tutorialmode && tempGR == false)
			{
				UIGrowth.UIGrowthSinglton.gr.enabled = false;
				tempGR = true;
			}
			MusicSelector._musicSelector.unpauseMusic();
		}
	}
#endregion
	
	public static bool ispaused()
	{
		return gamepaused;
	}
	
	/// <summary>
	/// Returns the first allColors index whose red, green and blue exactly equal those of c,
	/// ignoring alpha, or -1 when none match. The comparison is exact float equality, so a colour
	/// that differs even slightly returns -1.
	/// </summary>
	public static int colourToNo(Color c)
	{
		int number=-1;
		for(int i=0;i<6;i++)
		{	
			r=allColors[i].r;
			b=allColors[i].b;
			g=allColors[i].g;
			r1=c.r;
			b1=c.b;
			g1=c.g;
			if(r1==r && b1==b && g1==g)
			{
				number=i;
				break;
			}
		}
		return number;
	}
}
