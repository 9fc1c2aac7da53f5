using UnityEngine;
using UnityEngine.UI;
using System;

public class XPGetTxt : MonoBehaviour {
	// Use this for initialization
	void Start () {
		int kills = 0;

		if (!TutorialMode.tutorialmode) {
			kills = Abilities.getXpPerKill ();
		}

		if (kills > 0) {
			String txt = kills.ToString();
			GetComponent<Text> ().text = "+" + txt + " XP";
		} else {
			GetComponent<Text> ().text = string.Empty;
		}
	}
}
