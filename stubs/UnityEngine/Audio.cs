// Stand-in for the Unity engine (not the engine): AudioSource/AudioClip/AudioListener keep their values and play nothing; a source counts as playing for its clip's length, and for a one-shot's.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }            // 0 when unknown
        public int samples, channels = 1, frequency = 44100;
        public bool isReadyToPlay { get { return true; } }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip c = new AudioClip { samples = lengthSamples, channels = channels, frequency = frequency };
            c.name = name; c.length = frequency > 0 ? (float)lengthSamples / frequency : 0f;
            return c;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute, playOnAwake = true;
        public float volume = 1f, pitch = 1f, panStereo, spatialBlend;
        public int priority = 128;
        bool playing, paused;
        float startedAt, pausedAt, oneShotEnds = -1f;
        public float time { get { return !playing ? 0f : ((paused ? pausedAt : Time.time) - startedAt) * pitch; } set { startedAt = Time.time - value; } }
        public bool isPlaying
        {
            get
            {
                if (Time.time < oneShotEnds) return true;
                if (!playing || paused) return false;
                if (!loop && (clip == null || Time.time - startedAt >= clip.length)) playing = false;
                return playing;
            }
        }
        public void Play() { playing = true; paused = false; startedAt = Time.time; }
        public void Play(ulong delay) { Play(); }
        public void PlayDelayed(float delay) { Play(); startedAt += delay; }
        public void Stop() { playing = false; paused = false; oneShotEnds = -1f; }
        public void Pause() { if (playing && !paused) { paused = true; pausedAt = Time.time; } }
        public void UnPause() { if (paused) { paused = false; startedAt += Time.time - pausedAt; } }
        public void PlayOneShot(AudioClip clip) { if (clip != null) oneShotEnds = Mathf.Max(oneShotEnds, Time.time + clip.length); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { PlayOneShot(clip); }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
        public static bool pause;
    }
}
