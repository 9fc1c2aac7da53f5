/*
 * Moves the pitch of this object's AudioSource between 1.0 and 0.15 to follow the slow and normal
 * time modes, and starts or stops that source according to the music setting. slow and normal only
 * set a target and raise the activate flag. FixedUpdate then calls slowing once each time a little
 * over 0.1 s of fixed time has passed, stepping the pitch by 0.1 toward the target until it gets
 * there.
 */
using UnityEngine;

public class timeDialation : MonoBehaviour
{
    static float time;
    static float timesnap;
    private static float pitchMax = 1.0f;
    private static float pitchMin = 0.15f;
    static float pitchTarget = 0;
    static bool activate = false;
    static bool slowmode = false;
    static AudioSource aus;

    public static timeDialation td; //? singleton



    /// <summary>
    /// Awake runs before Start, so Load has already been called by the time music() reads
    /// staticStatus.music.
    /// </summary>
    private void Awake()
    {
        td = GetComponent<timeDialation>();
        DontDestroyOnLoad(this.gameObject);
        SavePerfs.SP.Load();
    }

    // Use this for initialization
    void Start()
    {
        aus = GetComponent<AudioSource>();
        time = Time.fixedTime;
        timesnap = Time.fixedTime;
        music();
    }
    public void music()
    {
        if (staticStatus.music == 0)
        {
            aus.Stop();
        }
        else if (staticStatus.music == 1 && !aus.isPlaying)
        {
            aus.Play();
        }
    }
    public static void slow()
    {
        activate = true;
        slowmode = true;
        pitchTarget = pitchMin;
    }
    public static void normal()
    {
        activate = true;
        slowmode = false;
        pitchTarget = pitchMax;
    }
    /// <summary>
    /// A step of 0.1 can pass the target: starting from 1.0 the pitch stops near 0.1, just below
    /// 0.15. Finishing the return to normal speed clears Abilities.abilityINUSE.
    /// </summary>
    void slowing()
    {
        if (slowmode)
        {
            if (aus.pitch > pitchTarget)
            {
                aus.pitch -= .1f;
            }
            else
            {
                activate = false;
            }
        }
        else if (!slowmode)
        {
            if (aus.pitch < pitchTarget)
            {
                aus.pitch += .1f;
            }
            else
            {
                activate = false;
            }
        }

        if(!activate && !slowmode)
        {
            Abilities.abilityINUSE = false;
        }
    }
    void FixedUpdate()
    {
        if (!activate)
        {
            timesnap = Time.fixedTime;
        }
        else if (activate)
        {
            time = Time.fixedTime - timesnap;
            if (time > 0.1f)
            {
                timesnap = Time.fixedTime;
                slowing();
            }
        }
    }
}
