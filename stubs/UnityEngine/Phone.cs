// Plain stand-in for the phone: the two Java classes the game names (the Android activity's cache
// folder and the vibrator bridge). Vibrations are reported, not felt.
using System;
using System.IO;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;
        readonly string path;
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            if (args.Length > 0) path = args[0] as string;
        }

        public T Call<T>(string method, params object[] args)
        {
            object result = null;
            if (method == "getCacheDir")
                result = new AndroidJavaObject("java.io.File", Path.Combine(Application.persistentDataPath, "cache"));
            else if (method == "getCanonicalPath")
            {
                // Creating the folder here differs from Java's File.getCanonicalPath, which only
                // resolves the path.
                Directory.CreateDirectory(path);
                result = Path.GetFullPath(path);
            }
            else throw new NotSupportedException(className + "." + method);
            return (T)result;
        }

        public void Call(string method, params object[] args)
        {
            if (className != "uk.co.veltebex.plugin.Bridge") throw new NotSupportedException(className + "." + method);
            if (method == "timedVibrate") Engine.Report("vibrate " + args[0] + " ms");
            else if (method == "timedVibrateWithPattern") Engine.Report("vibrate pattern " + string.Join(",", (long[])args[0]) + " repeat " + args[1]);
            else throw new NotSupportedException(className + "." + method);
        }

        /// <summary>
        /// Empty, whereas Unity's Dispose releases the Java object reference.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
        public T GetStatic<T>(string field)
        {
            if (field != "currentActivity") throw new NotSupportedException(field);
            return (T)(object)new AndroidJavaObject("android.app.Activity");
        }
    }
}
