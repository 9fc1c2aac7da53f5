/*
 * Controls background music through a static instance. It picks clips from music by index, blends
 * mixer snapshots with fade times counted in beats at 64 bpm, and moves a lowpass cutoff to mark
 * pause. applyMusic fades out and records the next clip. afterMusicLoad then swaps and restarts
 * the clip only if it differs from the one loaded before, and reset forces the next swap. Play is
 * only called while staticStatus.music is 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Audio;
using UnityStandardAssets.ImageEffects;

public class MusicSelector : MonoBehaviour {
    public static MusicSelector _musicSelector;
    AudioSource musicAudio;

    public AudioClip[] music = new AudioClip[6];

    public AudioMixerSnapshot normal;
    public AudioMixerSnapshot fadeout;
    public AudioMixer MasterMusicMixer;

    private float m_TransitionIn;
    private float m_TransitionOut;
    private float m_QuaterNote;
    private int m_clipNumber;
    private float m_bpm = 64f;
    private int m_PrevClipNo;

    public void stopClip()
    {
        musicAudio.Stop();
    }

    public void playMusic()
    {
        if (musicAudio.isPlaying == false && (staticStatus.music ==1))
        {
            musicAudio.Play();
        }
    }

    void Awake()
    {
        _musicSelector = GetComponent<MusicSelector>();
        if (Application.loadedLevel == 0)//if you are in the menu then make sure music is not paused
        {
            unpauseMusic();
        }
    }

	// Use this for initialization
	void Start () {
        musicAudio = GetComponent<AudioSource>();
        // At 64 bpm a quarter note is 60/64 = 0.9375 s, so fading in takes one beat and fading out
        // takes four (3.75 s).
        m_QuaterNote = 60 / m_bpm;
        m_TransitionIn = (m_QuaterNote);
        m_TransitionOut = (m_QuaterNote*4);
        musicAudio.clip = music[m_clipNumber];

        normalMusic();
	}
	
    public void reset()
    {
        // -1 never matches a clip index, so the next afterMusicLoad always reloads.
        m_PrevClipNo = -1;
    }

    public void afterMusicLoad()
    {
        if (m_PrevClipNo != m_clipNumber)
        {
            musicAudio.Stop();
            musicAudio.clip = music[m_clipNumber];
            // The short delay gives the fade-out snapshot time to take effect before the normal
            // snapshot and playback are restored.
            Invoke("normalizeMusic", 0.2f);
            m_PrevClipNo = m_clipNumber;
        }
    }
    IEnumerator normalizeMusic()
    {
        normalMusic();
        return null;
    }

    public void applyMusic(int clipNo)
    {
        fademusic();
        m_clipNumber = clipNo;
    }

    public void pauseMusic()
    {
        // A cutoff of 271 on the exposed lowpassFX parameter muffles the music; unpauseMusic
        // restores it to 5000.
        MasterMusicMixer.SetFloat("lowpassFX", 271);
    }

    public void unpauseMusic()
    {
        MasterMusicMixer.SetFloat("lowpassFX", 5000);
    }


    void fademusic()
    {
        fadeout.TransitionTo(m_TransitionOut);
    }

    public void normalMusic()
    {
        normal.TransitionTo(m_TransitionIn);
        if (staticStatus.music == 1)
        {
            musicAudio.Play();
        }
    }
}
