/*
 * Shows one random tip in this object's Text when the object starts. Normal play draws from tips
 * and hard mode draws from expertTips. The tip strings are built when the component is created, so
 * they embed whatever unlock waves and shot count Abilities reports at that moment.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToolTips : MonoBehaviour {
	private string[] tips = {"Life Drops only last 15 seconds hurry!",
		"Abilities unlocks after completing waves "+
		Abilities.getUnlockVision()+", "+
		Abilities.getUnlockShock()+" and "+
		Abilities.getUnlockTeleport(),

		"The Eye allows you to shoot "+
		Abilities.d_visionshot+
		" enemies of any colour.",

		"The Wave destroys any enemies from the Cicads position to the edge of the board.",

		"The opposing arrows allow you to teleport to another posistion on the board.",

		"Using an ability will freeze enemy movement giving you time to think.",

		"Are there 50 waves?"};

	private string[] expertTips= {"",
		""
	};
	// Use this for initialization
	void Start () {
		int i = 0;

		if(!Abilities.hardisinuse){
			// The integer overload excludes the upper bound, so the index always lies inside the
			// array.
			i = Random.Range(0, tips.Length);
			GetComponent<Text>().text = tips[i];
		} else if(Abilities.hardisinuse){
			i = Random.Range(0, expertTips.Length);
			GetComponent<Text>().text = expertTips[i];
		}

	}
}
