// Stand-in for the Unity engine (UnityEngine, UnityEngine.Audio): audio clips, sources, mixer.
using System;
using UnityEngine.Audio;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        // Seconds; there are no samples, so whoever makes the clip gives its length.
        public float length { get; set; }
    }

    public sealed class AudioListener : Behaviour
    {
    }

    // Time advances with HostLoop frames while playing; a clip that ends stops unless looping, which wraps.
    public sealed class AudioSource : Behaviour
    {
        float playTime;
        bool playing;
        float delay;
        float oneShotLeft;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public AudioMixerGroup outputAudioMixerGroup { get; set; }

        public float time
        {
            get => playTime;
            set => playTime = clip == null ? 0 : Mathf.Clamp(value, 0, clip.length);
        }

        public bool isPlaying => playing || delay > 0 || oneShotLeft > 0;

        // From the start if already playing, otherwise from time. A clip of length 0 ends at once.
        public void Play()
        {
            playTime = playing || clip == null || clip.length <= 0 ? 0 : playTime;
            playing = clip != null && clip.length > 0;
            delay = 0;
        }

        public void PlayDelayed(float delay)
        {
            Stop();
            this.delay = delay;
            if (delay <= 0)
            {
                Play();
            }
        }

        // Plays over whatever plays; isPlaying stays true while the clip lasts.
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => oneShotLeft = Math.Max(oneShotLeft, clip == null ? 0 : clip.length);

        public void Stop()
        {
            playing = false;
            playTime = delay = oneShotLeft = 0;
        }

        void Update()
        {
            float dt = Time.deltaTime;
            oneShotLeft = Math.Max(0, oneShotLeft - dt);
            if (delay > 0)
            {
                delay -= dt;
                if (delay <= 0)
                {
                    Play();
                }
                return;
            }
            if (!playing)
            {
                return;
            }
            playTime += dt;
            float length = clip == null ? 0 : clip.length;
            playTime = loop && length > 0 ? playTime % length : playTime;
            if (playTime >= length)
            {
                Stop();
            }
        }
    }
}

namespace UnityEngine.Audio
{
    // Built in code: new AudioMixer("Mixer", new[] { "Default" }, new[] { "Master", "Master/Music", "Master/Sound" }).
    public class AudioMixer : Object
    {
        readonly AudioMixerSnapshot[] snapshots;
        readonly AudioMixerGroup[] groups;

        public AudioMixer(string name, string[] snapshotNames, string[] groupPaths)
        {
            this.name = name;
            snapshots = Array.ConvertAll(snapshotNames, s => new AudioMixerSnapshot(s));
            groups = Array.ConvertAll(groupPaths, p => new AudioMixerGroup(p));
        }

        public AudioMixerSnapshot FindSnapshot(string name) => Array.Find(snapshots, s => s.name == name);

        // Groups whose path ("Master/Music") contains subPath.
        public AudioMixerGroup[] FindMatchingGroups(string subPath) => Array.FindAll(groups, g => g.path.Contains(subPath, StringComparison.OrdinalIgnoreCase));

        // Nothing is mixed, so a transition changes nothing.
        public void TransitionToSnapshots(AudioMixerSnapshot[] snapshots, float[] weights, float timeToReach)
        {
        }
    }

    public class AudioMixerGroup : Object
    {
        internal readonly string path;

        internal AudioMixerGroup(string path) => (this.path, name) = (path, path.Substring(path.LastIndexOf('/') + 1));
    }

    public class AudioMixerSnapshot : Object
    {
        internal AudioMixerSnapshot(string name) => this.name = name;
    }
}
