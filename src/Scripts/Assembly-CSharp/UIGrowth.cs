/*
 * Animates the tutorial popup. Grow sets the text and position and starts filling the panel image,
 * and Shrink empties it. FixedUpdate eases the fill with a changing acceleration, fades the text
 * and fills the continue and top images past set thresholds. When a grow ends, the continue button
 * is enabled and uiStep may unlock weapons or show an arrow. When a shrink ends, the layout is
 * restored, uiStep may chain the next popup or release tutorial locks, and uiStep advances by one.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGrowth : MonoBehaviour {

	private float acceleration = 0.01f;
	private float accVar = 0.001f;
	private bool grow = true;

	public static UIGrowth UIGrowthSinglton;

	public Text tosay;
	private Image fillAmount;
	public Image icontinue;
	public Image itop;
	public Button bcontinue;
	Color tempcolor;

	Vector2 textNormalPos = new Vector2(0f, 35f);
	Vector2 textLargeFlipPos = new Vector2(0f, 20f);
	Vector2 textLargePos = new Vector2(0f, 10f);
	Vector2 topImgBase = new Vector2(0f, 84f);
	Vector2 topImgFlip = new Vector2(0f, -55f);
	Vector2 txtBase = new Vector2(0f, 35f);
	Vector2 txtFlip = new Vector2(0f, -5f);
	Vector2 continueBase = new Vector2(0f, -40f);
	Vector2 continueFlip = new Vector2(0f, 70f);

	private bool animateIt;
	private bool flipped;
	private bool reversedUpsideDown;
	private bool continueHidden;
	private bool boxmode;

	private bool shiftdown;

	private bool called;
	private bool calledGreen;

	/// <summary>
	/// Tutorial progress counter. Each finished shrink advances it, and the switches in FixedUpdate
	/// act on its value.
	/// </summary>
	public int uiStep;
	public GraphicRaycaster gr;
	public Sprite defaultPopup;
	public Sprite squarePopup;

	void Awake(){
		UIGrowthSinglton = this;
		// Sequence 0 keeps uiStep at 0 and blocks popup input; later sequences start uiStep at 10,
		// 20 or 30.
		if (TutorialMode.tutorialmode && TutorialMode.tutorialSeq == 0) {
			gr.enabled = false;
		} else if (TutorialMode.tutorialmode && TutorialMode.tutorialSeq == 1) {
			uiStep = 10;
		} else if (TutorialMode.tutorialmode && TutorialMode.tutorialSeq == 2) {
			uiStep = 20;
		} else if (TutorialMode.tutorialmode && TutorialMode.tutorialSeq == 3) {
			uiStep = 30;
		} else if(!TutorialMode.tutorialmode){
			UIGrowthSinglton.gameObject.SetActive (false);
		}
	}

	// Use this for initialization
	void Start () {
		// The popup's own Image is the one whose fillAmount drives the animation.
		fillAmount = gameObject.GetComponent<Image> ();
		tempcolor = tosay.color;
	}

	//adds squre design image and moves things down, 
	public void boxSquare(){
		// Shrink restores the default layout through boxDefault when boxmode is set.
		boxmode = true;
		GetComponent<Image> ().sprite = squarePopup;

		itop.transform.localPosition = new Vector2 (0,60);
		tosay.transform.localPosition = new Vector2 (0,-17);
	}

	private void boxDefault(){
		boxmode = false;
		GetComponent<Image> ().sprite = defaultPopup;
		itop.transform.localPosition = topImgBase;
		tosay.transform.localPosition = txtBase;
	}

	private void increaseBlueHex(float hexconv, string blue, string blueBase){
		if (called) {
			// Converts text alpha to a two-digit hex alpha for the rich-text colour. For example,
			// 0.4 gives 102, which is "66", so the tag reads #4471BA66. Negative values from the
			// fade-out clamp to 00.
			hexconv *= 255;
			int hex = (int)hexconv;
			if (hex < 0) {
				hex = 0;
			}

			string hexval = hex.ToString ("X2");
			blue = blueBase + hexval;
			tosay.text = "The colour of the orbs represent the colours of their respective enemy towers. Currently the orb is <color="+blue+">blue;</color> tap the <color=" + blue + ">blue</color> enemy to destroy it";
		}
	}

	private void increaseGreenHex(float hexconv, string blue, string blueBase){
		if (calledGreen) {
			hexconv *= 255;
			int hex = (int)hexconv;
			if (hex < 0) {
				hex = 0;
			}

			string hexval = hex.ToString ("X2");
			blue = blueBase + hexval;

			tosay.text = "When an ability has been activated the timer will stop and change colour to <color=" + blue + ">green</color>.\nIf enemies are moving between squares they will halt mid movement.\n<b>Destroy the enemies</b>";
		}
	}


	void FixedUpdate () {
		if (animateIt) {
			if (grow && fillAmount.fillAmount < 1.0f) {
				fillAmount.fillAmount = fillAmount.fillAmount + acceleration;

				// Eases in and out: acceleration grows while the fill is below 0.3 and shrinks
				// once it passes 0.7.
				if(fillAmount.fillAmount >=0 && fillAmount.fillAmount < 0.3f){
					acceleration += accVar;
				}else if(fillAmount.fillAmount>=0.7f){
					acceleration -= accVar;
				}

				// Text alpha rises 0.2 per step once the panel is three-quarters full, so it takes
				// about five steps.
				if(tempcolor.a<1f && fillAmount.fillAmount >=0.75f){
					tempcolor.a = tempcolor.a + 0.2f;

					if(called){
						increaseBlueHex(tempcolor.a,"#4471BA00","#4471BA");
					}else if(calledGreen){
						increaseGreenHex(tempcolor.a,"#008A0000","#008A00");
					}

					tosay.color = tempcolor;
				}


				// When flipped, the fill origins are swapped, so the continue and top images use
				// different thresholds.
				if (fillAmount.fillAmount >= 0.175f && !flipped) {
					icontinue.fillAmount = icontinue.fillAmount + 0.07f;
				}
				if (fillAmount.fillAmount >= 0.7f && flipped) {
					icontinue.fillAmount = icontinue.fillAmount + 0.07f;
				}
				if (fillAmount.fillAmount >= 0.908f && !flipped) {
					itop.fillAmount = itop.fillAmount + 0.25f;
				}
				if (fillAmount.fillAmount >= 0.24f && flipped) {
					itop.fillAmount = itop.fillAmount + 0.25f;

				}

			}else if (!grow && fillAmount.fillAmount > 0f) {

				if(tempcolor.a > 0f){
					tempcolor.a = tempcolor.a - 0.2f;

					if(called){
						increaseBlueHex(tempcolor.a,"#4471BA00","#4471BA");
					}else if(calledGreen){
						increaseGreenHex(tempcolor.a,"#008A0000","#008A00");
					}

					tosay.color = tempcolor;
				}

				// Shrinking mirrors growing, with the acceleration changes reversed.
				fillAmount.fillAmount = fillAmount.fillAmount - acceleration;

				if(fillAmount.fillAmount >=0 && fillAmount.fillAmount < 0.3f){
					acceleration -= accVar;
				}else if(fillAmount.fillAmount>=0.7f){
					acceleration += accVar;
				}
				//start shrink
				if (fillAmount.fillAmount <= 0.475f && !flipped) {
					icontinue.fillAmount = icontinue.fillAmount - 0.085f;
				}
				if (fillAmount.fillAmount <= 0.96f && flipped) {
					icontinue.fillAmount = icontinue.fillAmount - 0.085f;
				}
				if (fillAmount.fillAmount <= 0.918f && !flipped) {
					itop.fillAmount = itop.fillAmount - 0.25f;
				}
				if (fillAmount.fillAmount <= 0.25f && flipped) {
					itop.fillAmount = itop.fillAmount - 0.25f;

				}
			} else {
				// Runs once the fill has reached its end, so the continue button becomes usable
				// only after the panel is complete.
				if(grow){
					bcontinue.enabled = true;

					switch(uiStep){
					case 1:
						TutorialMode.weaponsLock = false;
						break;
					case 2:
						TutorialMode.weaponsLock = true;
						break;
					case 10:
						ArrowControl._arrowControl.ActivateArrow(0);
						break;
					case 11:
						TutorialMode.weaponsLock = false;
						break;
					case 30:
						
						ArrowControl._arrowControl.ActivateArrow(2);
						break;
					case 31:
						TutorialMode.weaponsLock = false;
						break;

					case 20:
						ArrowControl._arrowControl.ActivateArrow(1);
						break;
					}
				}
				if(!grow && continueHidden){
					showButton();
				}

				animateIt = false;
				// Undoes any rotation or mirroring before the next popup so it starts from the
				// base layout.
				if(flipped || reversedUpsideDown){
					if(!grow){
						rightwayUp();
					}
				}

				if (!grow) {
					icontinue.enabled = true;
					gr.enabled = false;
					// Runs before the switch so case 30 can apply the square layout again for the
					// teleport popup.
					if(boxmode){boxDefault();}

					switch(uiStep){
					case 0:
						called = true;
						Vector2 xhair = new Vector2(-183,64);
						// A non-zero override from SetScreenRes replaces the default popup
						// position.
						if(SetScreenRes._rez.getOverrideCoordinates(0) != Vector2.zero){
							xhair = SetScreenRes._rez.getOverrideCoordinates(0);
						}
						Grow("The colour of the orbs represent the colours of their respective enemy towers. Currently the orb is <color=#4471BA00>blue;</color> tap a <color=#4471BA00>blue</color> enemy to destroy it", xhair, true, false);
						hideButton();
						break;
					case 1:
						called = false;
						TutorialMode.weaponsLock = false;
						break;
					case 3:
						GameTime.pMoveThem();
						TutorialMode.colourLock = false;
						break;
					case 4:
						TutorialMode.weaponsLock = false;
						TutorialMode.timerFreeze = false;
						TutorialMode.cicadaMovelocked = false;
						break;
					case 10:
						timerInfoPaused ();
						break;
					case 11:
						TutorialMode.timerFreeze = false;

						TutorialMode.cicadaMovelocked = false;
						break;
					case 30:
						teleportInfo ();
						break;
					case 31:
						TutorialMode.timerFreeze = false;
						gr.enabled = true;
						break;
					}
					// Increments after every shrink, including steps with no case.
					uiStep++;

				}
			}
		}
	}

	//method to call when player has used 'portal' for the firt time
	private void teleportInfo(){
		hideButton ();
		boxSquare ();
		Grow ("Any valid squares to teleport to will show up blue. Tap a square to teleport, after teleporting <b>destroy the remaining enemies</b>", new Vector2 (0, 20));
	}

	private void timerInfoPaused(){
		hideButton ();
		// shiftdown makes reverseIt use the large flipped text position, because reverseIt
		// otherwise overrides the spot hideButton set.
		shiftdown = true;
		calledGreen = true;
		Grow ("When an ability has been activated the timer will stop and change colour to green.\nIf enemies are moving between squares they will halt mid movement.\n<b>Destroy the enemies!</b>",new Vector2(-43,68),true,false);
	}

	//normal growth
	public void Grow(string notification, Vector2 coords){
		gr.enabled = true;

		GetComponent<RectTransform> ().localPosition = coords;

		tosay.text = notification;
		acceleration = 0.01f;
		grow = true;
		animateIt = true;
	}

	//complex growth, needs param of type of growth
	public void Grow(string notification, Vector2 coords, bool upsideDown, bool reversed){
		gr.enabled = true;

		if(upsideDown){
			// Rotation and mirroring apply only here; the two-argument Grow keeps the current
			// orientation.
			reverseIt();
		}

		if(reversed){
			reversedUpsideDown = true;
			//flip horizontal
			transform.localScale = new Vector3(-1,1,1);
			// Enumerating a Transform yields its direct children, so each child is mirrored as
			// well.
			foreach(Transform z in transform.GetComponentInChildren<Transform>()){
				//flip children horizontal
				z.transform.localScale =  new Vector3(-1,1,1);
			}
		}
			

		GetComponent<RectTransform> ().localPosition = coords;

		tosay.text = notification;
		acceleration = 0.01f;
		grow = true;
		animateIt = true;
	}


	private void reverseIt(){
		flipped = true;
		transform.Rotate (0,0,180);
		tosay.transform.Rotate (0, 0, 180);
		icontinue.transform.Rotate (0, 0, 180);
		itop.transform.Rotate (0, 0, 180);
		// Swaps fill origins so the images still fill in the visual direction after the 180-degree
		// turn.
		itop.fillOrigin = 1;
		icontinue.fillOrigin = 1;

		icontinue.transform.localPosition = continueFlip;
		itop.transform.localPosition = topImgFlip;
		tosay.transform.localPosition = txtFlip;

		if (shiftdown) {
			tosay.transform.localPosition = textLargeFlipPos;
			shiftdown = false;
		}

	}
	private void rightwayUp(){
		reversedUpsideDown = false;
		//flip horizontal
		transform.localScale = new Vector3(1,1,1);
		foreach(Transform z in transform.GetComponentInChildren<Transform>()){
			//flip children horizontal
			z.transform.localScale =  new Vector3(1,1,1);
		}
		if (flipped) {
			transform.Rotate (0, 0, 180);
			tosay.transform.Rotate (0, 0, 180);
			icontinue.transform.Rotate (0, 0, 180);
			itop.transform.Rotate (0, 0, 180);
			itop.fillOrigin = 0;
			icontinue.fillOrigin = 0;

			icontinue.transform.localPosition = continueBase;
			itop.transform.localPosition = topImgBase;
			tosay.transform.localPosition = txtBase;
			flipped = false;

		}
	}

	/// <summary>
	/// Reverses the animation from the current fill. Completion is handled in FixedUpdate.
	/// </summary>
	public void Shrink(){
		bcontinue.enabled = false;
		acceleration = 0.01f;
		grow = false;
		animateIt = true;
	}

	public void hideButton(){
		continueHidden = true;
		icontinue.enabled = false;
		bcontinue.enabled = false;

		if (!flipped) {
			//big text
			tosay.transform.localPosition = textLargePos;
		} else if (flipped) {
			//big text
			tosay.transform.localPosition = textLargeFlipPos;
		}
		// The taller text box uses the space freed by the hidden continue button; showButton
		// restores height 84.
		tosay.rectTransform.sizeDelta = new Vector2 (159, 135);
	}

	private void showButton(){
		continueHidden = false;
		icontinue.enabled = true;
		bcontinue.enabled = true;
		tosay.transform.localPosition = textNormalPos;
		tosay.rectTransform.sizeDelta = new Vector2 (159, 84);
	}

	public void timerOn(){
		// Shows the hourglass images before the popup that explains them.
		GameTime.gt.hourImage.enabled = true;
		GameTime.gt.hourGlassOutside.enabled = true;
		Grow("The Hour Glass will show how much time you have before the enemies will move. Tapping Continue will start the timer, kill the remaining enemies.", new Vector2 (-39.79f, 68), true, false);
	}
}
