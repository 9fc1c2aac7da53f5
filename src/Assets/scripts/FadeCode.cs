/*
 * Drives a full-screen UI Image that fades between opaque and clear: it reveals a scene, covers
 * one before loading a level, or signals a preloader. Start stores the instance in the static
 * _fadeCode. In level 1 at waves 10, 20, 30 or 40 it shows a pics sprite with time frozen;
 * otherwise it fades in. FixedUpdate steps alpha by level while fader is set, and Update runs the
 * picture transition while tranOverride is set. A negative level clears the image and a positive
 * one makes it opaque.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeCode : MonoBehaviour {

	public static FadeCode _fadeCode;
	private float alpha = 1f;
	private UnityEngine.UI.Image thisImage;
	private Color current;
	public bool startFade = true;
	private float level;
	public GameObject swipeIcon;
	private bool fader;
	private int levelto;
	private bool preload;
	private LoadRot preloader;
	[SerializeField]
	private Sprite[] pics;
	private bool tranOverride;
	private static bool firstLoad;
	[SerializeField]
	private Image backgroundSlice;
	private Color sliceBlack = new Color (0f, 0f, 0f, 1f);
	private float time;
	private float timesnap;
	private float amount = 5f;



	// Use this for initialization
	void Start () {
		_fadeCode = this;
		thisImage = this.gameObject.GetComponent<UnityEngine.UI.Image> ();

		// preserveAspect is turned off in levels 1 to 3 except on the four transition waves, so
		// only the picture sprites keep their aspect.
		if (Application.loadedLevel == 1 || Application.loadedLevel == 2 || Application.loadedLevel == 3) {
			if (staticStatus.wave != 10 && staticStatus.wave != 20 && staticStatus.wave != 30 && staticStatus.wave != 40) {
				thisImage.preserveAspect = false;
			}
		}

		current = thisImage.color;
		if (startFade && Application.loadedLevel == 1 && staticStatus.wave == 10) {
			transition (1);
		} else if (startFade && Application.loadedLevel == 1 && staticStatus.wave == 20) {
			transition (2);
		} else if (startFade && Application.loadedLevel == 1 && staticStatus.wave == 30) {
			transition (3);
		} else if (startFade && Application.loadedLevel == 1 && staticStatus.wave == 40) {
			transition (4);
		} else if ((startFade && Application.loadedLevel == 0) || Application.loadedLevel == 1) {
			FadeIn ();
		} else if (Application.loadedLevel == 2 || Application.loadedLevel == 3) {
			FadeIn ();
		}
	}

	public void transition(int no){
		tranOverride = true;
		if (backgroundSlice != null) {
			backgroundSlice.enabled = true;
		}
		// Alpha step per frame once the hold ends; from 1 at -0.015, it takes about 67 Update
		// frames to clear.
		level = -0.015f;
		thisImage.sprite = pics [no];
		current = Color.white;
		thisImage.color = current;
		time = Time.realtimeSinceStartup;
		timesnap = Time.realtimeSinceStartup;
		// With time frozen, showPic measures the hold with realtimeSinceStartup, which keeps
		// advancing while timeScale is 0.
		Time.timeScale = 0;

	}


	void  FixedUpdate(){

		if (fader) {
			alphaite ();
		}


	}

	void Update(){
		if(tranOverride){
			showPic();
		}
	}
	public void functionFadeout(int lvlno){

		levelto = lvlno;
		level = -0.025f;
		fader = true;
		thisImage.enabled = true;
			
	}

	public void endGameFadeToMenu(){
		levelto = 0;
		// From alpha 0, steps of 0.025 reach 1 after 40 fixed steps, and alphaite then loads level
		// 0.
		level = 0.025f;
		fader = true;
		thisImage.enabled = true;
	}

	void  showPic(){
		time = Time.realtimeSinceStartup - timesnap;
		// For the first amount (5) real seconds nothing changes; after that timeScale is restored
		// and alpha falls each frame.
		if (time >= amount) {
			if (Time.timeScale == 0f) {
				Time.timeScale = 1f;
			}

			current.a = current.a + level;
			thisImage.color = current;
			// The slice is set one step below the image, so it reaches zero a frame sooner.
			sliceBlack.a = current.a + level;
			if (backgroundSlice != null) {
				backgroundSlice.color = sliceBlack;
			}
		}
		if (current.a <= 0) {
			thisImage.enabled = false;
			// Sprite index 5 is put back once the picture clears, so pics needs at least six
			// entries.
			thisImage.sprite = pics [5];
			if (backgroundSlice != null) {
				backgroundSlice.enabled = false;
			}
			tranOverride = false;
		}


	}

	public void preloadFade(LoadRot lr){

		preloader = lr;
		level = 0.025f;
		fader = true;
		preload = true;
		thisImage.enabled = true;
	}

	void alphaite(){
	
		
			current.a = current.a + level;
			thisImage.color = current;

			// Reaching zero ends a fade-in and shows swipeIcon; reaching one either loads levelto
			// or, after preloadFade, sets the preloader's readyToPreLoad flag.
			if (current.a <= 0) {
				thisImage.enabled = false;
				if(swipeIcon != null){
				swipeIcon.SetActive (true); }
				fader = false;
			} else if (current.a >= 1 && !preload) {
				fader = false;
				Application.LoadLevel(levelto);
			} else if (current.a >= 1 && preload) {
				fader = false;
				preloader.readyToPreLoad = true;

			}
		

	}

	void FadeIn(){
		
			level = -0.025f;
			fader = true;
			thisImage.enabled = true;
		



	}




}
