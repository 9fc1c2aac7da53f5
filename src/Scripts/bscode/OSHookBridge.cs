/*
 * Sends vibration requests to an Android Java class through AndroidJavaObject, creating a new Java
 * object for each call and disposing it when the method ends. The Java object is created even when
 * vibration is off, but the call is made only when staticStatus.vibrate is 1.
 */
using UnityEngine;

public class OSHookBridge {

    public static OSHookBridge hook;

    public static long[] areYouSure = new long[] { 0,100,50,100 };
    public static long[] ability = new long[] { 0, 50, 25, 50, 25, 50 };
    public static long[] earthQuake = new long[] { 0, 150, 25, 200, 25, 250, 10, 350, 10, 500,5,600,5,950 };

    public static void timedVibrate(long l)
    {
        using AndroidJavaObject miniJava = new AndroidJavaObject("uk.co.veltebex.plugin.Bridge");
        if (staticStatus.vibrate == 1)
        {
            miniJava.Call("timedVibrate", new object[]{ l });
        }
    }

    public static void timedVibrateWithPattern(long[] l, int i)
    {

        using AndroidJavaObject miniJava = new AndroidJavaObject("uk.co.veltebex.plugin.Bridge");
        if (staticStatus.vibrate == 1)
        {
            miniJava.Call("timedVibrateWithPattern", new object[] { l, i });
        }
    }
}
