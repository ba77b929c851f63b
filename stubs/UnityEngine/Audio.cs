// Stand-in for the Unity engine (UnityEngine, UnityEngine.Audio): audio clips, sources, mixer.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Audio;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0 };
    }

    public sealed class AudioListener : Behaviour
    {
    }

    // Time advances with HostLoop frames while playing; a clip that ends stops unless looping, which wraps.
    public sealed class AudioSource : Behaviour
    {
        float playTime;
        bool playing;
        bool paused;
        float delay;
        float oneShotLeft;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public AudioMixerGroup outputAudioMixerGroup { get; set; }

        public float time
        {
            get => playTime;
            set => playTime = clip == null ? 0 : Mathf.Clamp(value, 0, clip.length);
        }

        public bool isPlaying => (playing && !paused) || delay > 0 || oneShotLeft > 0;

        // From the start if already playing, otherwise from time. A clip of length 0 ends at once.
        public void Play()
        {
            playTime = playing || clip == null || clip.length <= 0 ? 0 : playTime;
            playing = clip != null && clip.length > 0;
            paused = false;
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
            playing = paused = false;
            playTime = delay = oneShotLeft = 0;
        }

        public void Pause() => paused = playing;
        public void UnPause() => paused = false;

        void OnEnable()
        {
            if (playOnAwake && clip != null && !playing)
            {
                Play();
            }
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
            if (!playing || paused)
            {
                return;
            }
            playTime += dt * Math.Abs(pitch);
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
            snapshots = Array.ConvertAll(snapshotNames, s => new AudioMixerSnapshot(this, s));
            groups = Array.ConvertAll(groupPaths, p => new AudioMixerGroup(p));
            CurrentSnapshot = snapshots.FirstOrDefault();
        }

        // Stand-in only: the snapshot with the highest weight in the last transition, and its weights.
        public AudioMixerSnapshot CurrentSnapshot { get; private set; }
        public Dictionary<AudioMixerSnapshot, float> SnapshotWeights { get; } = new Dictionary<AudioMixerSnapshot, float>();

        public AudioMixerSnapshot FindSnapshot(string name) => Array.Find(snapshots, s => s.name == name);

        // Groups whose path ("Master/Music") contains subPath.
        public AudioMixerGroup[] FindMatchingGroups(string subPath) => Array.FindAll(groups, g => g.path.Contains(subPath, StringComparison.OrdinalIgnoreCase));

        public void TransitionToSnapshots(AudioMixerSnapshot[] snapshots, float[] weights, float timeToReach)
        {
            SnapshotWeights.Clear();
            for (int i = 0; i < snapshots.Length && i < weights.Length; i++)
            {
                if (snapshots[i] != null)
                {
                    SnapshotWeights[snapshots[i]] = weights[i];
                }
            }
            CurrentSnapshot = SnapshotWeights.Count > 0 ? SnapshotWeights.MaxBy(w => w.Value).Key : CurrentSnapshot;
        }
    }

    public class AudioMixerGroup : Object
    {
        internal readonly string path;

        internal AudioMixerGroup(string path) => (this.path, name) = (path, path.Substring(path.LastIndexOf('/') + 1));
    }

    public class AudioMixerSnapshot : Object
    {
        readonly AudioMixer mixer;

        internal AudioMixerSnapshot(AudioMixer mixer, string name) => (this.mixer, this.name) = (mixer, name);

        public void TransitionTo(float timeToReach) => mixer.TransitionToSnapshots(new[] { this }, new[] { 1f }, timeToReach);
    }
}
