// Plain stand-in for Unity's audio: no sound is made; what would be heard is reported.
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        bool mutedSource;
        double playedAt = -1;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float pitch { get; set; } = 1f;
        public bool isPlaying { get; private set; }
        public bool mute
        {
            get => mutedSource;
            set { if (value != mutedSource) Engine.Report((value ? "muted " : "unmuted ") + name); mutedSource = value; }
        }
        public void Play()
        {
            isPlaying = true;
            // a source played again in the same frame restarts: it is heard once
            if (playedAt == Time.realtime) return;
            playedAt = Time.realtime;
            if (!mute) Engine.Report("sound " + name + (clip != null ? " (" + clip.name + ")" : "") + (loop ? " looping" : ""));
        }
        public void Stop()
        {
            if (isPlaying) Engine.Report("stopped " + name);
            isPlaying = false;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerSnapshot : Object
    {
        public void TransitionTo(float seconds) => Engine.Report("mixer snapshot " + name);
    }

    public class AudioMixer : Object
    {
        /// <summary>
        /// Unity returns false when the mixer exposes no parameter of that name; this stub reports
        /// any name and always returns true.
        /// </summary>
        public bool SetFloat(string parameter, float value)
        {
            Engine.Report("mixer " + name + " " + parameter + " = " + value);
            return true;
        }
    }
}
