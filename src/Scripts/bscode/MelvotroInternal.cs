/*
 * Stores in a static field the canonical path of the Android activity's cache directory. It
 * reaches the current activity through UnityPlayer, and this replaces the persistent data path
 * that is written first.
 */
using UnityEngine;

public class MelvotroInternal : MonoBehaviour {
    public static string internalPathName = string.Empty;
    AndroidJavaClass androidClass;
    AndroidJavaObject ajo;
    void Awake()
    {
        internalPathName = Application.persistentDataPath;
        androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        ajo = androidClass.GetStatic<AndroidJavaObject>("currentActivity");
        internalPathName = ajo.Call<AndroidJavaObject>("getCacheDir").Call<string>("getCanonicalPath");
    }

}
