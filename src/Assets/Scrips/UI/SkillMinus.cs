/*
 * Drives one skill's ten-segment bar. type selects move (1), luck (2) or cooldown (3) in
 * PointsSystem. Red segments show the points already held, and green ones show the points added
 * through increase. decreaser counts those additions and is mirrored into the linked minus
 * button's SkillMinus. The minus button is interactable only while that count is above zero.
 * Example: with move at 3, detectOn shows segments 0–2 red. increase then shows segment 3 green
 * and sets decreaser to 1, which enables minus. reduction hides segment 3 and sets decreaser back
 * to 0, which disables minus.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillMinus : MonoBehaviour {

	/// <summary>
	/// Static, so one increase anywhere marks the screen as changed.
	/// </summary>
	public static  bool saveOnBack = false;
	public int type;
	public int decreaser = 0;
	public Image[] segs = new Image[10];
	private static Color red234 = new Color (0.91764706f,0,0,1);
	private static Color green234 = new Color (0,0.91764706f,0,1);
	public Button minus;
	private Button me;

	void Start () {
		// me is set only when minus is assigned. On the minus button itself, minus and me are the
		// same Button, so the copying below is skipped.
		if (minus != null) {
			me = this.GetComponent <Button>();
		}
	}

	/// <summary>
	/// Resets the shared count first, then draws the current PointsSystem value as red segments.
	/// </summary>
	public void detectOn(){
		int i =-1;
		checkDecreaser (0);
		switch(type){
		case 1:
			i = PointsSystem.getMove();
			break;
		case 2:
			i = PointsSystem.getLuck ();
			break;
		case 3:
			i = PointsSystem.getCD ();
			break;

		}
		for (int a = 0; a < i; a++) {
			segs[a].GetComponent<Image>().color = red234;
			segs[a].GetComponent<Image>().enabled = true;
		}

	}

	/// <summary>
	/// Pulls the shared count from the minus object, applies input (0 reset, 1 add, -1 remove), and
	/// then pushes the count back.
	/// </summary>
	private void checkDecreaser(int input){ 
		if (minus != null & minus != me) {
			decreaser = minus.GetComponent<SkillMinus> ().decreaser;
		}

		switch (input) {
		case 0: //refresh
			decreaser = 0;
			break;
		case 1:
			decreaser++;
			break;
		case -1:
			decreaser--;
			break;
		}

		if (minus != null & minus != me) {
			minus.GetComponent<SkillMinus>().decreaser = decreaser;
		}

		if (decreaser <= 0 && minus != null) {
			minus.interactable = false;
		} else if (decreaser > 0 && minus != null) {
			minus.interactable = true;
		}
	}

	public void refreshOn(){
		checkDecreaser (0);
		for (int i = 0; i < segs.Length; i++) {
			segs [i].GetComponent<Image> ().enabled = false;
		}

	}

	private bool obtainAuth(){
		bool b = false;

		switch(type){
		case 1:
			b = PointsSystem.setAbility (PointsSystem.getMove (), type-1);
			break;
		case 2:
			b = PointsSystem.setAbility (PointsSystem.getLuck (), type-1);
			break;
		case 3:
			b = PointsSystem.setAbility (PointsSystem.getCD (), type-1);
			break;

		}

		return b;
	}

	private bool obtainAuthReduction(){
		bool b = false;

		switch(type){
		case 1:
			b = PointsSystem.reduceAbility (PointsSystem.getMove (), type-1);
			break;
		case 2:
			b = PointsSystem.reduceAbility (PointsSystem.getLuck (), type-1);
			break;
		case 3:
			b = PointsSystem.reduceAbility (PointsSystem.getCD (), type-1);
			break;

		}

		return b;
	}

	public void reduction(){
		bool right = false;
		right = obtainAuthReduction ();
		if (right) {
			soundFXManager._soundFXManger.playSound (14);
			// Hides the highest visible segment, but only after PointsSystem has allowed the
			// reduction.
			for (int i = 9; i >= 0; i--) {
				if(segs[i].GetComponent<Image>().enabled ==true){
					segs [i].GetComponent<Image> ().enabled = false;
					checkDecreaser (-1);
					break;
				}
			}
		}
	}

	public void increase(){
		bool right = false;
		right = obtainAuth ();
		if (right) {
			soundFXManager._soundFXManger.playSound (14);
			SkillMinus.saveOnBack = true;
			// Fills the lowest hidden segment once PointsSystem has accepted the increase.
			for (int i = 0; i <= 9; i++) {
				if (segs [i].GetComponent<Image> ().enabled == false) {
					segs [i].GetComponent<Image> ().color = green234;
					segs [i].GetComponent<Image> ().enabled = true;
					checkDecreaser (1);
					break;
				}
			}
		}
	}
}
