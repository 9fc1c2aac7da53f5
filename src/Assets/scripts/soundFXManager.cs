using UnityEngine;
using UnityEngine.Audio;

public class soundFXManager : MonoBehaviour {
	public static soundFXManager _soundFXManger;
	public AudioSource[] audioDictionary;
	
	public AudioSource mainMusic;
	public AudioMixer soundfx;
	
	public void quitApp(){
		mainMusic.Stop();
	}
	/// <summary>
	/// Only the first instance registers itself and survives scene loads. Later instances leave the
	/// static pointing at the first one.
	/// </summary>
	private void Awake(){
		if(_soundFXManger == null)
		{
			lock(this)
			{
				_soundFXManger = GetComponent<soundFXManager>();
				DontDestroyOnLoad(gameObject);
			}
		}
	}
	public void pauseMusic(){
		soundfx.SetFloat("lowpassFX",271);
	}
	public void unpauseMusic(){
		soundfx.SetFloat("lowpassFX",5000);
	}
	// Use this for initialization
	void Start () {
		if(staticStatus.soundfx == 0)
		{
			GameObject.FindGameObjectWithTag ("ClickSound").GetComponent<AudioSource> ().mute = true;
			GameObject.FindGameObjectWithTag ("NormalModeSound").GetComponent<AudioSource> ().mute = true;
		}
	}

	/// <summary>
	/// Music selector clips stop first so the death cue plays alone. Clip 8 needs both the music
	/// flag and the soundfx flag, because playSound also checks soundfx.
	/// </summary>
	public void Death(){
		MusicSelector._musicSelector.stopClip();//Stops all clips that the MS has
		if(staticStatus.music==1)
			playSound(8);
		if(staticStatus.soundfx==1)
		{
			// Only clears looping, so clip 4 ends after its current pass before clip 3 starts.
			stopSound(4);
			playSound(3);
		}
	}
	

	//Used to start a sound, will not work if sound is turned off
	public void playSound(int soundId){
		if(staticStatus.soundfx == 1)
			audioDictionary[soundId].Play();
	}
	//Same as above just with loop on
	public void playSound(int soundId, bool loopit){
		if(staticStatus.soundfx == 1){
			audioDictionary[soundId].loop = loopit;
			audioDictionary[soundId].Play();
		}
	}
	//Ends the looping of the sound, this does not check if sounds on or not
	public void stopSound(int soundId){

		audioDictionary[soundId].loop = false;
	}
}
