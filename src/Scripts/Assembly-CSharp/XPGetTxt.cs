/*
 * Shows the XP gained per kill as "+N XP" once at start, or blank in tutorial mode or when the
 * amount is not positive.
 */
using UnityEngine;
using UnityEngine.UI;

public class XPGetTxt : MonoBehaviour {
	// Use this for initialization
	void Start () {
		int kills = 0;

		if (!TutorialMode.tutorialmode) {
			kills = Abilities.getXpPerKill ();
		}

		if (kills > 0) {
			GetComponent<Text> ().text = "+" + kills.ToString() + " XP";
		} else {
			GetComponent<Text> ().text = string.Empty;
		}
	}
}
