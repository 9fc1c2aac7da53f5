/*
 * Debug menu actions: jump to a chosen wave, unlock every ability and quit, or delete saved data.
 */
using UnityEngine;
using UnityEngine.UI;

public class debugger : MonoBehaviour {

	public InputField waveNo;
	public GameObject loadingScreen;
	public static bool debugmode = false;

	public void goToWave(){
		debugmode = true;
		int x = 1;
		int.TryParse (waveNo.text, out x);
		// A failed parse leaves x at 0, so invalid text also falls back to wave 1.
		if (x < 1 || x > 50) {
			waveNo.text = "1";
			int.TryParse (waveNo.text, out x);
		}
		staticStatus.checkLevel = true;
		staticStatus.wave = x;

		loadingScreen.SetActive (true);
		loadingScreen.GetComponent<LoadRot> ().enabled = true;
	}

		

	public void UnlockAll(){
		Abilities.hardcoreActive = true;
		Abilities.visionActive = true;
		Abilities.earthActive = true;
		Abilities.teleportActive = true;
		SaveAndLoad.SaveUnlocks ();
		Application.Quit ();
	}

	public void DeleteAll(){
		// Removes each .dat file in the internal save folder, then clears all PlayerPrefs.
		foreach (string file in System.IO.Directory.GetFiles (MelvotroInternal.internalPathName, "*.dat"))
			System.IO.File.Delete (file);
		PlayerPrefs.DeleteAll ();
	}
}
