// Part of the plain stand-in for the Unity engine (which can't be had here): audio. Nothing sounds:
// sources keep their clip and settings and whether they were asked to play.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length
        {
            get { return 1f; }
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool loop;

        public float pitch = 1f;

        public bool playOnAwake = true;

        public AudioRolloffMode rolloffMode;

        public float volume = 1f;

        public bool mute;

        public float minDistance = 1f;

        public float maxDistance = 500f;

        private bool playing;

        public bool isPlaying
        {
            get { return playing && clip != null; }
        }

        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    public enum AudioRolloffMode
    {
        Logarithmic = 0,
        Linear = 1,
        Custom = 2
    }
}
