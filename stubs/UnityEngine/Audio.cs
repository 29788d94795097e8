// Stand-in for UnityEngine's AudioSource, AudioClip, AudioListener and ParticleSystem: they keep what is set and played; no sound is made, no particle simulated.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop, mute;
        public float time;
        public bool isPlaying { get; private set; }

        // Host read-back: clips given to PlayOneShot, in order.
        public readonly List<AudioClip> OneShots = new List<AudioClip>();

        /// <summary>
        /// isPlaying stays true until Stop or Pause, because time never advances; in Unity it turns
        /// false once a non-looping clip ends.
        /// </summary>
        public void Play() { time = 0f; isPlaying = true; }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { OneShots.Add(clip); }
        public void Stop() { isPlaying = false; time = 0f; }
        bool paused;
        public void Pause() { paused = isPlaying; isPlaying = false; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
        public static bool pause;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        bool emissionEnabled = true;

        public struct EmissionModule
        {
            internal ParticleSystem system;
            public bool enabled { get => system.emissionEnabled; set => system.emissionEnabled = value; }
        }
        public EmissionModule emission => new EmissionModule { system = this };

        public void Play(bool withChildren = true) { foreach (var p in Systems(withChildren)) p.isPlaying = true; }
        public void Stop(bool withChildren = true) { foreach (var p in Systems(withChildren)) p.isPlaying = false; }
        IEnumerable<ParticleSystem> Systems(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };
    }
}
