/*
 * Keeps the options screen's toggles and the shared staticStatus flags for music, sound effects
 * and vibration in step, each as 0 or 1. Start sets a toggle on from the stored flag. The music,
 * fx and vibrate handlers then write the toggle's state back and apply side effects. optionsBack
 * persists the flags through SavePerfs.
 */
using UnityEngine;
using UnityEngine.UI;

public class options : MonoBehaviour {

	public Toggle otherTog;
	/// <summary>
	/// Stays true until Start sets a toggle on this object; while true, music() skips the
	/// timeDialation call.
	/// </summary>
	bool starting = true;
	
	void Start () {
		// Only objects named "...ToggleOn" act. A flag of 0 turns on otherTog, and a flag of 1
		// turns on this object's own Toggle.
		if(staticStatus.music == 0){
			if(gameObject.name=="MusicToggleOn"){
				otherTog.isOn = true;
				// Cleared only after the toggle has been set.
				starting=false;
			}	
		}else if(staticStatus.music == 1){
			if(gameObject.name=="MusicToggleOn"){
				GetComponent<Toggle>().isOn = true;
				starting=false;
			}	
		}
		
		if(staticStatus.soundfx == 0){
			if(gameObject.name=="SoundFXToggleOn"){
				otherTog.isOn = true;
				starting=false;
			}	
		}else if(staticStatus.soundfx == 1){
			if(gameObject.name=="SoundFXToggleOn"){
				GetComponent<Toggle>().isOn = true;
				starting=false;
			}	
		}
		
		if(staticStatus.vibrate == 0){
			if(gameObject.name=="VibrateToggleOn"){
				otherTog.isOn = true;
				starting=false;
			}	
		}else if(staticStatus.vibrate == 1){
			if(gameObject.name=="VibrateToggleOn"){
				GetComponent<Toggle>().isOn = true;
				starting=false;
			}	
		}
	
	}
	
	public void music () {
		
		// The flag changes only when it disagrees with the toggle, e.g. music 1 with the toggle
		// off becomes 0; a matching state leaves it untouched.
		if(staticStatus.music==1 && !GetComponent<Toggle>().isOn){
				staticStatus.music = 0;
		}else if(staticStatus.music==0 && GetComponent<Toggle>().isOn){
				staticStatus.music = 1;
		}
		
		if(!starting){
			timeDialation.td.music();
		}
		
		

		
		
		
	}
	
	public void fx(){
		if(staticStatus.soundfx==1 && !GetComponent<Toggle>().isOn){
				staticStatus.soundfx = 0;
			// Turning effects off mutes the three AudioSources found by tag; turning them on
			// unmutes the same three.
			GameObject.FindGameObjectWithTag("ClickSound").GetComponent<AudioSource>().mute = true;
			GameObject.FindGameObjectWithTag("NormalModeSound").GetComponent<AudioSource>().mute = true;
			GameObject.FindGameObjectWithTag("ExpertModeSound").GetComponent<AudioSource>().mute = true;
		}else if(staticStatus.soundfx==0 && GetComponent<Toggle>().isOn){
				staticStatus.soundfx = 1;	
			GameObject.FindGameObjectWithTag("ClickSound").GetComponent<AudioSource>().mute = false;
			GameObject.FindGameObjectWithTag("NormalModeSound").GetComponent<AudioSource>().mute = false;
			GameObject.FindGameObjectWithTag("ExpertModeSound").GetComponent<AudioSource>().mute = false;
			
		}
		
		
		
			
			
	}
	
	public void vibrate(){
		if(staticStatus.vibrate==1 && !GetComponent<Toggle>().isOn){
				staticStatus.vibrate = 0;
		}else if(staticStatus.vibrate==0 && GetComponent<Toggle>().isOn){
				staticStatus.vibrate = 1;
				// Gives a short vibration when vibration is switched on.
				OSHookBridge.timedVibrate(50);
				
		}
			
	}
	
	public void optionsBack(){
		
		SavePerfs.SP.OptionsSave();
		
	}
	
	
	
}
