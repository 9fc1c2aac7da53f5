/*
 * Handles menu and in-game UI buttons by calling static game systems for settings, talent
 * upgrades, saving, quitting and starting or continuing runs. Display methods read talent points,
 * experience and ability unlock waves, and write them into Text and Image fields set in the
 * inspector. Quit paths save talents, destroy the object tagged musicControl and reset
 * staticStatus before the scene changes. AbilityTempSystem keeps one shared instance. It records
 * which abilities were active, can switch all of them off, and later switches them back on up to
 * the highest one recorded. It also holds wave and lives aside while the live values are zeroed.
 */
using UnityEngine;
using UnityEngine.UI;

public class miscButtonFunc : MonoBehaviour {

	public GameObject loadingScreen;
	public Image currentCircle, currentGreenCircle;
	public Text currentText, currentTextGameOver;
	public Text AbilityVis, AbilityShock,AbilityTele;
	public Image AbVisImage, AbShoImage,AbTelImage;
	public Image AbLockVis, AbLockShock, AbLockTele; 
	public Image VSpin1, VSpin2, SSpin1, SSpin2,TSpin1, TSpin2, SkillSpin1, SkillSpin2, ISpin1, ISpin2;
	
	/// <summary>
	/// Opaque white, used to show an unlocked ability icon at full colour.
	/// </summary>
	private Color abilityActive = new Color (1f, 1f, 1f, 1f);
	/// <summary>
	/// Green used for costs the player can afford and for maxed upgrades.
	/// </summary>
	private Color darkerGreen= new Color(0.25882354f, 0.74509805f, 0.31764707f);

	
	public Button minus, plus;
	public Image Cooldown;
	public Text cdNow, cdNext, luckNow, luckNext, speedNow, speedNext;
	
	public GameObject SpeedPlus, LuckPlus, CDPlus;
	public Text Scost, Lcost, Ccost;
	
	public GameObject tutorialQuestion;
	
	public AnimateGreen ag;
	
	public GameObject fade;
	
	

	
	/// <summary>
	/// After the reset, each plus button's SkillMinus is refreshed so its state matches the new
	/// talent levels.
	/// </summary>
	public void ResetTalentPoints(){
		
		PointsSystem.ResetTalents();
		SpeedPlus.GetComponent<SkillMinus>().refreshOn();
		LuckPlus.GetComponent<SkillMinus>().refreshOn();
		CDPlus.GetComponent<SkillMinus>().refreshOn();
		
	}
	
	/// <summary>
	/// Each object tagged enemy must carry an Enemy component; only those whose activea equals 1
	/// are killed.
	/// </summary>
	public static void killThem(){
		
		GameObject[] kill= GameObject.FindGameObjectsWithTag("enemy");
		foreach(GameObject k in kill){
			
			if(k.GetComponent<Enemy>().activea ==1){
				k.GetComponent<Enemy>().killThis(false);
				
			}
		}
		
	}
	

	
	/// <summary>
	/// music, fx and vibrate each store the button's value in PlayerPrefs under their own key;
	/// nothing here applies the setting.
	/// </summary>
	public void music(int a){
		
			PlayerPrefs.SetInt("Music", a);
			
	}
	
	public void fx(int a){
		
			PlayerPrefs.SetInt("FX", a);
			
		
			
	}
	
	public void vibrate(int a){
		
			PlayerPrefs.SetInt("Vibrate", a);
			
		
			
	}
	
	
	
	public void setTemp(){
		PointsSystem.setTemps();
	}
	
	/// <summary>
	/// Looks up the next-level cost of each upgrade from its current level and colours it against
	/// the current talents. For example, with 3 talents a cost of 5 shows a red "5". A cost of -1
	/// is replaced by MAX. The point counter is refreshed at the end.
	/// </summary>
	public void updateCosts(){
		
		int s = PointsSystem.getlevelcost(PointsSystem.getMove());
		int l = PointsSystem.getlevelcost(PointsSystem.getLuck());
		int c = PointsSystem.getlevelcost(PointsSystem.getCD());
		
		// The else-if tests the exact opposite, so one of the two colours is always set.
		if(s<=Abilities.getTalents()){
			Scost.color = darkerGreen;
		}else if(s>Abilities.getTalents()){
			Scost.color = Color.red; 
		}
		
		if(l<=Abilities.getTalents()){
			Lcost.color = darkerGreen;
		}else if(l>Abilities.getTalents()){
			Lcost.color = Color.red; 
		}
		
		if(c<=Abilities.getTalents()){
			Ccost.color = darkerGreen;
		}else if(c>Abilities.getTalents()){
			Ccost.color = Color.red; 
		}
		
		Scost.text = s.ToString();
		Lcost.text = l.ToString();
		Ccost.text = c.ToString();
		
		// maxIT runs after the numeric text is written, so it overwrites "-1" with MAX.
		maxIT(s, Scost);
		maxIT(l, Lcost);
		maxIT(c, Ccost);
		
		fetchPoints();		
	}
	
	/// <summary>
	/// A cost of -1 marks an upgrade at its top level.
	/// </summary>
	private void maxIT(int cost, Text t){
		if(cost == -1){
			t.text = "MAX";
			t.color=darkerGreen;
		}	
	}
	
	public void refreshIndication(){
		SpeedPlus.GetComponent<SkillMinus>().detectOn();
		LuckPlus.GetComponent<SkillMinus>().detectOn();
		CDPlus.GetComponent<SkillMinus>().detectOn();
	}
	
	/// <summary>
	/// Re-enables the plus button, cost text and cooldown image only while an ability is active;
	/// otherwise nothing changes.
	/// </summary>
	public void unfade(){
		if(Abilities.isAbilityActive()){
			plus.interactable = true;
			Cooldown.color = Color.white;
			Ccost.enabled = true;
		}
	}
	
	/// <summary>
	/// Shows current and next values for cooldown, luck and speed. The next value is read from an
	/// array indexed by the current level, and a level of 10 or more shows "-". Luck converts the
	/// drop chance fraction to percent, so 0.25 shows "Now 25%".
	/// </summary>
	public void updateTechDesk(){
		string now = "Now ";
		
		string next = "Next ";
		
		cdNow.text = now + Abilities.vision_CD.ToString();
		if(PointsSystem.getCD()>=10){
			cdNext.text = "-";
		}else{
			cdNext.text = next + Abilities.getArrCooldown(PointsSystem.getCD()).ToString();
		}
		
		
		luckNow.text = now + (Enemy.dropchance*100).ToString() + "%";
		if(PointsSystem.getLuck()>=10){
			luckNext.text = "-";
		}else{
			luckNext.text = next + Abilities.getArrLuck(PointsSystem.getLuck()).ToString() + "%";
		}
		
		speedNow.text = now + Abilities.getCurrentSpeed().ToString() + "%";
		if(PointsSystem.getMove()>=10){
			speedNext.text = "-"; 
		}else{
			speedNext.text = next + Abilities.getArrMoveSpeed(PointsSystem.getMove()).ToString() + "%";
		}
		
	}
	
	public void sure(){
		OSHookBridge.timedVibrateWithPattern(OSHookBridge.areYouSure,-1);
	}
	
	/// <summary>
	/// Kills the process outright and saves nothing, so any saving must happen before this call.
	/// </summary>
	public void quitApp(){
		
		System.Diagnostics.Process.GetCurrentProcess ().Kill ();
	}
	
	/// <summary>
	/// Sets hardcoreActive before saving unlocks and talents. The scene change is left to FadeCode
	/// rather than loaded here.
	/// </summary>
	public void FinishedNormalQuit(){
		Abilities.hardcoreActive=true;
		
		SaveAndLoad.SaveUnlocks();
		SaveAndLoad.SaveMyTalents();
		
		// end level and go back to main menu
		
		Destroy(GameObject.FindWithTag("musicControl"));
		// The cicada movement is cleared only when the scene at build index 1 is loaded.
		if(Application.loadedLevel==1){
			mainCamLaser.sCic.GetComponent<cicada>().DeleteMove();	
		}
		staticStatus.Reset();
		
		fade.GetComponent<FadeCode>().endGameFadeToMenu();
		
		
		cicada.godmode =false;
	}
	
	/// <summary>
	/// Same as FinishedNormalQuit, but without saving unlocks, setting hardcoreActive or clearing
	/// cicada movement.
	/// </summary>
	public void FinishedExpertQuit(){
		
		SaveAndLoad.SaveMyTalents();
		
		
		// end level and go back to main menu
		
		Destroy(GameObject.FindWithTag("musicControl"));
		staticStatus.Reset();
		
		fade.GetComponent<FadeCode>().endGameFadeToMenu();
		
		
		cicada.godmode =false;
	}
	
	/// <summary>
	/// Saves talents and resets status, then removes the music object and the sound effects
	/// manager. In scene 1 it also clears movement and starts a fade-out, leaves tutorial mode and
	/// loads scene 0 at once.
	/// </summary>
	public void ExitToMainQuit(){
		SaveAndLoad.SaveMyTalents();
		
		staticStatus.ExitToMenuReset();
		
		
		Destroy(GameObject.FindWithTag("musicControl"));
		MusicSelector._musicSelector.applyMusic(1);
		Destroy(soundFXManager._soundFXManger.gameObject);
		
		if(Application.loadedLevel==1){
			mainCamLaser.sCic.GetComponent<cicada>().DeleteMove();	
			GameTime.sfader.GetComponentInChildren<FadeCode>().functionFadeout(0);
		}
		
		TutorialMode.QuitTutorialMode();
		
		cicada.godmode =false;
		Application.LoadLevel(0);
	}
	
	
	/// <summary>
	/// Loads scene 1 directly, without the resets done by the loading-screen paths.
	/// </summary>
	public void newGame(){
		Application.LoadLevel(1);
		
		
		
	}
	/// <summary>
	/// The first time, the tutorial offer flag is cleared, recorded through SavePerfs and the
	/// tutorial question is shown instead of the loading screen. Later calls reset GameTime and
	/// start the loading screen. Music 1 is applied in both cases.
	/// </summary>
	public void loadingScreenNewGame(){
		if(SavePerfs.offerTutorial){
			SavePerfs.offerTutorial=false;
			SavePerfs.SP.tutorialCompleted();
			
			displayTutorialOffer();
			
		}else if(!SavePerfs.offerTutorial){
			
			GameTime.MinnowReset();
			
			loadingScreen.SetActive(true);
			loadingScreen.GetComponentInChildren<LoadRot>().enabled = true;
			
			
		}
		
		
		MusicSelector._musicSelector.applyMusic(1);
	}
	
	private void displayTutorialOffer(){
		
		
			tutorialQuestion.gameObject.SetActive(true);
		
		
		
	}
	
	
	
	/// <summary>
	/// The saved state is loaded before the wave is checked, so the loading image reflects the
	/// saved wave. For example, wave 25 gives image 2, and below wave 10 the image is left
	/// unchanged.
	/// </summary>
	public void loadingScreenContinue(){
		GameTime.MinnowReset();
		loadingScreen.SetActive(true);
		
		SaveAndLoad.LoadGameState();
		if(staticStatus.wave>=40){
			loadingScreen.GetComponentInChildren<LoadRot>().switchImage(4);
		}else if(staticStatus.wave>=30) {
			loadingScreen.GetComponentInChildren<LoadRot>().switchImage(3);
		}else if(staticStatus.wave>=20){
			loadingScreen.GetComponentInChildren<LoadRot>().switchImage(2);
		}else if(staticStatus.wave>=10){
			loadingScreen.GetComponentInChildren<LoadRot>().switchImage(1);
		}
		
		loadingScreen.GetComponentInChildren<LoadRot>().enabled = true;
		
	}
	
	/// <summary>
	/// hcmode is applied before the expert save is loaded.
	/// </summary>
	public void loadingScreenContinueExpert(){
		
		GameTime.MinnowReset();
		Abilities.hcmode();
		loadingScreen.SetActive(true);
		SaveAndLoad.LoadGameStateExpert();
		if(staticStatus.wave>=40){
			loadingScreen.GetComponentInChildren<LoadRot>().switchImage(4);
		}else if(staticStatus.wave>=30) {
			loadingScreen.GetComponentInChildren<LoadRot>().switchImage(3);
		}else if(staticStatus.wave>=20){
			loadingScreen.GetComponentInChildren<LoadRot>().switchImage(2);
		}else if(staticStatus.wave>=10){
			loadingScreen.GetComponentInChildren<LoadRot>().switchImage(1);
		}
		
		loadingScreen.GetComponentInChildren<LoadRot>().enabled = true;
		
	}
	
	public void newHCGame(){
		GameTime.MinnowReset();
		Abilities.hcmode();
		loadingScreen.SetActive(true);
		loadingScreen.GetComponentInChildren<LoadRot>().enabled = true;
	}
	
	/// <summary>
	/// Hides the options panel and then calls pauseGame; Retry uses the same call to leave a pause.
	/// </summary>
	public void exitIngameOptions(){
		
		GameTime.soptionsmenu.SetActive(false);
		staticStatus.pauseGame();
	}
	
	/// <summary>
	/// saveGame is set before the talent and level saves run. Music 0 is applied here, unlike the
	/// other exits, which use 1.
	/// </summary>
	public void SaveAndQuit(){
		SaveAndLoad.saveGame = true;
		SaveAndLoad.SaveMyTalents();
		SaveAndLoad.SaveLevel();
		
		staticStatus.ExitToMenuReset();
		
		cicada.godmode =false;
		
		Destroy (GameObject.FindWithTag("musicControl"));
		MusicSelector._musicSelector.applyMusic(0);
		Application.LoadLevel(0);
		
	}
	
	public void Restart(){
		
		// MasterReset runs before scene 1 reloads; Retry reloads without it.
		GameTime.MasterReset();
		
		
		Application.LoadLevel(1);
	}
	
	/// <summary>
	/// Marks the tutorial as failed, clears the ability-in-use flag and cicada movement, and
	/// unpauses only if paused before reloading scene 1.
	/// </summary>
	public void Retry(){
		TutorialMode.tutorialFailed = true;
		
		Abilities.abilityINUSE=false;
		mainCamLaser.sCic.GetComponent<cicada>().DeleteMove();	
		if(staticStatus.ispaused()){
			staticStatus.pauseGame();
		}
		Application.LoadLevel(1);
	}
	
	public void fetchPoints(){
		currentText.text=Abilities.getTalents().ToString();
	}
	
	public void fetchGreenPoints(){
		
		currentText.text = staticStatus.startPoints.ToString();
	}

	/// <summary>
	/// Updates the game-over counter only while the game-over panel is active.
	/// </summary>
	public void GameOverFetchPoints(){
		if(GameTime.sGameOver.activeSelf){
			currentTextGameOver.text=Abilities.getTalents().ToString();
		}
	}
	
	/// <summary>
	/// Maps experience onto the ring fill as 0.7 * exp / req + 0.15, so the fill runs from 0.15 at
	/// zero exp to 0.85 at exp equal to req; exp 50 of 100 gives 0.5.
	/// </summary>
	public void CalcCircle(){
		double exp = Abilities.getExp();
		double req = Abilities.getExpReq();
		double calc = (.7f/req)*exp + .15F;
	
		currentCircle.fillAmount = (float)calc;
	
	}
	
	
	/// <summary>
	/// Uses the same mapping with the experience held at the wave start, sets both rings, then has
	/// AnimateGreen fill.
	/// </summary>
	public void GreenCalcCircle(){
		
		double exp = staticStatus.startWaveXP;
		double req = Abilities.getExpReq();
		double calc = (.7f/req)*exp + .15F;
		
		currentCircle.fillAmount = (float)calc;
		currentGreenCircle.fillAmount = (float)calc;
		ag.fill();
	}
	
	/// <summary>
	/// A locked ability shows its unlock wave on two lines, such as "WAVE\n5". An unlocked ability
	/// hides its number and lock and shows its icon in opaque white.
	/// </summary>
	public void setAbilityNums(){
		
		if(!Abilities.visionActive){
			AbilityVis.text="WAVE\n" + Abilities.getUnlockVision().ToString();
		}else if(Abilities.visionActive){

			AbilityVis.gameObject.SetActive(false);
			AbLockVis.gameObject.SetActive(false);
			AbVisImage.color = abilityActive;

		}
		
		if(!Abilities.earthActive){
			AbilityShock.text="WAVE\n" + Abilities.getUnlockShock().ToString();
		}else if(Abilities.earthActive){

			AbLockShock.gameObject.SetActive(false);
			AbilityShock.gameObject.SetActive(false);
			AbShoImage.color = abilityActive;

		}
		
		if(!Abilities.teleportActive){
			AbilityTele.text= "WAVE\n" + Abilities.getUnlockTeleport().ToString();
		}else if(Abilities.teleportActive){
			
			AbLockTele.gameObject.SetActive(false);
			AbilityTele.gameObject.SetActive(false);
			AbTelImage.color = abilityActive;
			
		}
		
		
	}
	/// <summary>
	/// In tutorial mode, the else-if chain starts at most one spinner: the first ability whose
	/// unlock wave equals the current wave and whose Enemy flag is set, with sound 2. Outside the
	/// tutorial, it falls through to skillSpin.
	/// </summary>
	public void checkSpin(){
		if(TutorialMode.tutorialmode){
			if (Abilities.getUnlockVision()==staticStatus.wave && Enemy.visionNow){
				turnOnSpin(VSpin1, VSpin2);
				soundFXManager._soundFXManger.playSound(2);
			}
			else if(Abilities.getUnlockShock()==staticStatus.wave && Enemy.earthNow){
				turnOnSpin(SSpin1, SSpin2);
				soundFXManager._soundFXManger.playSound(2);
			}
			else if(Abilities.getUnlockTeleport()==staticStatus.wave && Enemy.teleNow){
				turnOnSpin(TSpin1, TSpin2);
				soundFXManager._soundFXManger.playSound(2);
			}
		}else if(!TutorialMode.tutorialmode){
			skillSpin();
		}
	}
	
	public void skillSpin(){
		
		if(Abilities.getTalents()>0 && !levelcost()){
			turnOnSpin(SkillSpin1, SkillSpin2);
		}
	}
	
	public void ISpinner(){
		if(Abilities.getTalents()>0 && !levelcost()){
			turnOnSpin(ISpin1, ISpin2);
		}
	}
	
	
	
	/// <summary>
	/// Returns false only when all three next-level costs equal 2, so costs 2,2,2 let a spinner
	/// start, while 2,3,2 or any -1 do not.
	/// </summary>
	private bool levelcost(){
		bool a = true;
		int[] require = new int[3];
		require[0]= PointsSystem.getlevelcost(PointsSystem.getMove());
		require[1]= PointsSystem.getlevelcost(PointsSystem.getCD());
		require[2]= PointsSystem.getlevelcost(PointsSystem.getLuck());
		
		if(require[0]==2 && require[1]==2 && require[2]==2){
			a= false;
		}
		return a;
	}
	
	/// <summary>
	/// Only activates the spinner images; nothing in this class deactivates them.
	/// </summary>
	private void turnOnSpin(Image spin1, Image spin2){
		spin1.gameObject.SetActive(true);
		spin2.gameObject.SetActive(true);
		
	}
	
	
	
	public void NumberOff(){
		AbilityVis.gameObject.SetActive(false);
		AbilityShock.gameObject.SetActive(false);
		AbilityTele.gameObject.SetActive(false);
		AbLockShock.gameObject.SetActive(false);
		AbLockTele.gameObject.SetActive(false);
		AbLockVis.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Everything is reactivated first so that setAbilityNums can then hide the parts belonging to
	/// unlocked abilities.
	/// </summary>
	public void NumberOn(){
		AbilityVis.gameObject.SetActive(true);
		AbilityShock.gameObject.SetActive(true);
		AbilityTele.gameObject.SetActive(true);	
		AbLockShock.gameObject.SetActive(true);
		AbLockTele.gameObject.SetActive(true);
		AbLockVis.gameObject.SetActive(true);
		setAbilityNums();
	}
	
	/// <summary>
	/// Saves only when SkillMinus flagged a change, then clears the flag so a second back press
	/// does not save again.
	/// </summary>
	public void SaveTalentsToDisk(){
		if(SkillMinus.saveOnBack){
			SaveAndLoad.SaveMyTalents();
			SkillMinus.saveOnBack=false;
		}
	}
	
	/// <summary>
	/// Abilities are switched off before loadingScreenNewGame, which may show the tutorial offer
	/// instead of the loading screen.
	/// </summary>
	public void TutorialModeOn(){
		staticStatus.checkLevel = true;
		TutorialMode.tutorialmode =true;
		TutorialMode.tutorialSeq=0;
		
		AbilityTempSystem.ATS.turnOffAbilities();
		
		
		loadingScreenNewGame();
		
	}
}
	
public class AbilityTempSystem{
	/// <summary>
	/// Flags are only ever set to true by unlock; nothing in this class clears them.
	/// </summary>
	private unlocked UL;
	
	public static readonly AbilityTempSystem ATS = new AbilityTempSystem();
	
	/// <summary>
	/// The struct holds no state; its methods set static flags, so any copy behaves the same.
	/// </summary>
	public active act;
	
	/// <summary>
	/// Hold the real wave and lives while staticStatus carries zeros.
	/// </summary>
	private int tempWave = 0;
	private int tempLives = 0;
	
	
	
	/// <summary>
	/// Saves wave and lives, zeroes the live values and applies the tutorial shield to the cicada.
	/// </summary>
	public void setTempWave(){
		tempWave = staticStatus.wave;
		tempLives = staticStatus.lives;
		staticStatus.lives=0;
		staticStatus.wave=0;
		
		cicada.tutorialShield();
	}
	
	public int getTempWave(){
		return tempWave;
	}
	
	public int getTempLives(){
		return tempLives;
	}
	
	
	/// <summary>
	/// Like setTempWave but with given values and no shield.
	/// </summary>
	public void setTempWL(int waves, int lives){
		tempWave = waves;
		tempLives = lives;
		staticStatus.lives=0;
		staticStatus.wave=0;
	}
	
	/// <summary>
	/// Called before any setTemp method, this writes zeros back into staticStatus.
	/// </summary>
	public void setStaticWave(){
		staticStatus.wave=tempWave;
		staticStatus.lives=tempLives;
	}
	
	public void unlock(){
		if(Abilities.visionActive){
			UL.vision = true;
		}
		if(Abilities.earthActive){
			UL.earth = true;
		}
		if(Abilities.teleportActive){
			UL.tele = true;
		}
	}
	
	/// <summary>
	/// Returns the highest recorded ability: tele 3, earth 2, vision 1, none 0. With only earth
	/// recorded it returns 2.
	/// </summary>
	private int checkLocks(){
		int a =0;
		if(UL.tele){
			a = 3;
		}else if(UL.earth){
			a = 2;
		}else if(UL.vision){
			a = 1;
		}
		return a;
	}
	
	public void turnOffAbilities(){
		Abilities.visionActive=false;
		Abilities.earthActive=false;
		Abilities.teleportActive=false;
	}
	
	/// <summary>
	/// Clears all flags and current cooldowns, then enables abilities cumulatively up to the level
	/// from checkLocks. Level 2 enables vision and earth, and 0 matches no case, so all stay off.
	/// </summary>
	public void turnOnAbilities(){
		
		
		turnOffAbilities();
		resetCooldowns();
		
		switch(checkLocks()){
			case 1:
				Abilities.visionActive=true;
			break;	
			case 2:
				Abilities.visionActive=true;
				Abilities.earthActive=true;
			break;
			case 3:
				Abilities.visionActive=true;
				Abilities.earthActive=true;
				Abilities.teleportActive=true;
			break;
			
		}
	}
	
	private void resetCooldowns(){
		Abilities.vision_current = 0;
		Abilities.burrow_current = 0;
		Abilities.ultrasonic_Shot_current = 0;
	}
	
	public struct active{
		
		public void vision(){
			Abilities.visionActive=true;
		}
		public void earth(){
			Abilities.earthActive=true;
		}
		public void tele(){
			Abilities.teleportActive=true;
		}
		
		/// <summary>
		/// Each onlyXOff switches all three off through ATS, then switches the other two back on.
		/// </summary>
		public void onlyVisionOff(){
			AbilityTempSystem.ATS.turnOffAbilities();
			earth();
			tele();
		}
		public void onlyEarthOff(){
			AbilityTempSystem.ATS.turnOffAbilities();
			vision();
			tele();
		}
		public void onlyTeleOff(){
			AbilityTempSystem.ATS.turnOffAbilities();
			earth();
			vision();
		}
		
		
	
	}
	private struct unlocked{
		public bool vision;
		public bool earth;
		public bool tele;
	}
	
}
