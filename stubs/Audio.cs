// Plain stand-in for Unity's audio (AudioClip, AudioSource): nothing is heard; a source only knows
// what it plays and for how long. Lets the game's scripts run under .NET.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        float playingUntil;

        public AudioClip clip;
        public float volume = 1f;
        public float spatialBlend;
        public bool loop;

        /// <summary>
        /// A looping clip plays until Stop, any other for its length.
        /// </summary>
        public bool isPlaying { get { return Time.unscaledTime < playingUntil; } }

        public void Play()
        {
            if (clip == null) return;
            playingUntil = loop ? float.PositiveInfinity : Time.unscaledTime + clip.length;
        }
        public void Stop()
        {
            playingUntil = 0f;
        }
        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null)
            {
                Debug.LogError("PlayOneShot was called with a null AudioClip.");
                return;
            }
            playingUntil = Mathf.Max(playingUntil, Time.unscaledTime + clip.length);
        }
    }
}
