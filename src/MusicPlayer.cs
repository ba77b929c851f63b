/*
 * Plays background music and sound effects through Unity AudioSources kept under one AudioPlayer
 * object. Music uses two sources that take turns. ChangeMusic picks the one that is not current
 * and either switches at once or starts a crossfade coroutine on the UpdaterManager.
 * current_source names the active track once a switch completes. Sound effects take the first idle
 * source of sixteen and are dropped when all are busy. Volumes are GameConfig.MusicVolume or
 * SoundVolume multiplied by a per-track or per-sound factor.
 */
using UnityEngine;
using UnityEngine.Audio;
using System.Collections;
using Fenratro.Data;
using Fenratro.Utility;
using Fenratro.Resource;
using Fenratro.Components;
using Fenratro.Events;

namespace Fenratro
{
	public class MusicPlayer
	{
		const int audioCount = 2;
		AudioSource current_source = null;
		public string current_music { get; private set; } = string.Empty;
		IResourceProvider resource;
        UpdaterManager updater;
        AudioSource[] music_source;
		AudioSource[] sound_source;
		private const int max_sound = 16;
		private bool ischanging = false;
		/// <summary>
		/// The setter scales by GameConfig.MusicVolume, but the getter returns the source's raw
		/// volume, or MusicVolume when no track is current.
		/// </summary>
		public float Current_Volume
		{
			set
			{
				if (current_source != null)
					current_source.volume = GameConfig.MusicVolume * value;
            }
            get
            {
                if (current_source != null)
                    return current_source.volume;
                return GameConfig.MusicVolume;
            }
        }

        /// <summary>
        /// 是否七堰转场
        /// </summary>
        bool focus_change = false;
        private AudioMixerSnapshot current_snapshot = null; 
        /// <summary>
        /// The factor last given to ChangeMusic, kept so SetVolume can reapply it: MusicVolume 0.8
        /// with factor 0.5 gives 0.4.
        /// </summary>
        private float current_volume_percent = 1;
		public MusicPlayer(IResourceProvider _resource, UpdaterManager _updater)
		{
			resource = _resource;
			updater = _updater;
			music_source = new AudioSource[audioCount];
			sound_source = new AudioSource[max_sound];
			create_audio_source();
		}

        public void ChangeAudioSnapshots(string name)
        {
            // The first call treats Default as the snapshot in effect; the field is assigned only
            // here, so later calls keep Default as the weight-0 entry.
            if (current_snapshot == null)
            {
                current_snapshot = Game.AudioMixer.FindSnapshot("Default");
            }
            AudioMixerSnapshot snapshot = Game.AudioMixer.FindSnapshot(name);
            if (snapshot == null)
            {
                snapshot = Game.AudioMixer.FindSnapshot("Default");
            }
            AudioMixerSnapshot[] snapshots = { snapshot, current_snapshot };
            // Full weight goes to the requested snapshot, which falls back to Default when the
            // name is not found, blended over two seconds.
            float[] weights = { 1, 0};
            Game.AudioMixer.TransitionToSnapshots(snapshots, weights, 2);


        }

        void create_audio_source()
		{
			var root = new GameObject("AudioPlayer");
			root.AddComponentIfNotExist<DontDestroyOnLoad>();
			for (int i = 0; i < audioCount; ++i)
			{
				var audioSource = new GameObject(string.Format("Source_{0:00}", i));
				audioSource.transform.parent = root.transform;
				audioSource.transform.localPosition = Vector3.zero;
				music_source[i] = audioSource.AddComponentIfNotExist<AudioSource>();
				music_source[i].loop = true;
				music_source[i].playOnAwake = false;
				music_source[i].Stop();
			}
			for (int i = 0; i < max_sound; ++i)
			{
				var audioSource = new GameObject(string.Format("SoundSource_{0:00}", i));
				audioSource.transform.parent = root.transform;
				audioSource.transform.localPosition = Vector3.zero;
				sound_source[i] = audioSource.AddComponentIfNotExist<AudioSource>();
				sound_source[i].loop = true;
				sound_source[i].playOnAwake = false;
				sound_source[i].Stop();
			}
		}

		public void ChangeMusic(string _name, float _fadeout = 2f, float _volumePercent = 1f, bool _continuous = false, bool _isfocusChange = false, bool _isloop = true)
		{
			// A crossfade in progress blocks every change, including a resume of the same track.
			if (ischanging) return;
			// A request for the current track only resumes it if it has stopped, reapplying the
			// stored factor. An empty name also lands here while nothing has played, since
			// current_music starts empty.
			if (_name == current_music)
			{
				if (current_source != null && !current_source.isPlaying)
				{
					SetVolume();
					current_source.Play();
				}
				return;
			}
			if (_name.IsNullOrEmpty()) return;

			//七堰转场，若下个音乐不是七堰转场音乐，则取消上次改变音乐的操作
            if (focus_change && !_isfocusChange) return;
            // Set before the clip loads, so the flag changes even when the load fails.
            focus_change = _isfocusChange;

			var path = string.Format(GameConfig.BackgroundMusicPath, _name);
			var _clip = resource.Load<AudioClip>(path);
			if (_clip != null)
			{
                // The name is recorded only once its clip has loaded, so a failed load leaves the
                // old track current and a later call tries again.
                current_music = _name;
                //fadeout秒数小于等于0，则直接切换音乐
                if (_fadeout <= 0)
                {
                    AudioSource source = get_free_source();
                    source.clip = _clip;
                    current_volume_percent = _volumePercent;
                    source.volume = GameConfig.MusicVolume * _volumePercent;
                    source.loop = _isloop;
                    // Continuous mode starts the new clip at the old source's playback time, or at
                    // 0 when there is no current source.
                    if (_continuous)
                        source.time = current_time;
                    else
                        source.time = 0;
                    // The old source stops before the new one starts, and current_source moves
                    // only afterward, so Stop still targets the old track.
                    Stop();
                    source.Play();
                    current_source = source;
                }
                else
                {
                    updater.StartCoroutine(change_music(_clip, _fadeout, _volumePercent, _continuous, _isloop));
                }
            }
		}

		/// <summary>
		/// 预览音乐大小改变
		/// </summary>
		/// <param name="volume">是预览volume百分比</param>
		public void SetPreviewVolume(float volume)
		{
			current_source.volume = volume * current_volume_percent;
		}

		/// <summary>
		/// 调节音乐大小
		/// </summary>
		public void SetVolume()
		{
			current_source.volume = GameConfig.MusicVolume * current_volume_percent;
		}

		float current_volume
		{
			set
			{
				if (current_source != null)
					current_source.volume = value;
			}
		}
		IEnumerator change_music(AudioClip _clip, float _fadeout = 1, float _volume_percent = 1, bool _continuous = false, bool _isloop = true)
		{
			// Held until one frame after the swap, so ChangeMusic ignores calls for the whole
			// fade.
			ischanging = true;
			float _count = 0;
			float _currentMusicVolume = Current_Volume;
            current_volume_percent = _volume_percent;
			float _nextMusicVolume = GameConfig.MusicVolume * current_volume_percent;
			AudioSource source = get_free_source();
			source.clip = _clip;
			source.volume = 0;
			source.loop = _isloop;
			if (_continuous)
			{
				source.time = current_time;
			}
			else
			{
				source.time = 0;
			}

			source.Play();
			while (_count < _fadeout)
			{
				_count += Time.deltaTime;
				// Fades out from the old track's actual volume. With MusicVolume 1 and a 2 s fade,
				// at 0.5 s the old source is 0.75 and the new one 0.25 of its target.
				current_volume = _currentMusicVolume - (_currentMusicVolume * (_count / _fadeout));
                source.volume = _nextMusicVolume * (_count / _fadeout);
				yield return new WaitForEndOfFrame();
			}
			// Pins both volumes to their end values, since the last frame's step can carry _count
			// past _fadeout.
			current_volume = 0;
			source.volume = _nextMusicVolume;
            // Stop runs while current_source is still the old track, then the new source becomes
            // current.
            Stop();
			current_source = source;
			yield return new WaitForEndOfFrame();
			ischanging = false;
		}

		float current_time
		{
			get
			{
				if (current_source)
				{
					return current_source.time;
				}
				return 0;
			}
		}

		/// <summary>
		/// Needs a current track; this fade does not set ischanging, so ChangeMusic can still run
		/// during it.
		/// </summary>
		public void StopByAction(float _fade_out_time)
		{
			updater.StartCoroutine(StopByActionAsync(_fade_out_time));
		}

		IEnumerator StopByActionAsync(float _fade_out_time)
		{
			float _count = 0;
			float _currentMusicVolume = current_source.volume;
			while (_count < _fade_out_time)
			{
				_count += Time.deltaTime;
				current_source.volume = _currentMusicVolume - (_currentMusicVolume * (_count / _fade_out_time));
				yield return new WaitForEndOfFrame();
			}
			// After the fade the track stops and the focus lock is released, so any track may play
			// next.
			Stop();
            focus_change = false;
		}
		/// <summary>
		/// 充许被切换
		/// </summary>
		public void FocusStop()
		{
            focus_change = false;
		}

		public void Stop()
		{
			if (current_source != null)
				current_source.Stop();
		}
		AudioSource get_free_source()
		{
			for (int i = 0; i < audioCount; ++i)
			{
				if (music_source[i] == current_source)
					continue;
				// Each call routes the chosen source to the first mixer group matching Music.
				music_source[i].outputAudioMixerGroup = Game.AudioMixer.FindMatchingGroups("Music")[0];
				return music_source[i];
			}
			return null;
		}
		public void PlayPreviewSound(float volume) 
        {
			AudioSource source = get_free_sound_source();
			// A null source means all sixteen are playing, and the sound is skipped.
			if (source == null) return;
			AudioClip clip = resource.Load<AudioClip>("Audio/Sound/UI/UISE_upgrade01.wav");

			source.volume = volume*GameConfig.SoundVolume;
			source.PlayOneShot(clip);
		}
		public void PlaySound(SoundEventArgs e)
		{
			AudioSource source = get_free_sound_source();
			if (source == null) return;
			AudioClip clip = resource.Load<AudioClip>(e.SoundPath);

			// 3D sounds are fully spatial and placed at the parent's position at the time of the
			// call; the source is not parented, so it does not follow afterward.
			source.spatialBlend = e.Is3D ? 1 : 0 ;
			if (e.Is3D)
			{
				source.gameObject.transform.position = e.Parent.transform.position;
			}
			else
			{
				source.gameObject.transform.localPosition = Vector3.zero;
            }

			source.volume = e.SoundVolume * GameConfig.SoundVolume;
			// A delay needs the clip set on the source and looping off, as PlayDelayed plays
			// source.clip; otherwise PlayOneShot plays the clip directly.
			if (e.Delay > 0)
			{
				source.clip = clip;
				source.loop = false;
				source.PlayDelayed(e.Delay);
			}
			else
			{
				source.PlayOneShot(clip);
			}
		}

		AudioSource get_free_sound_source()
		{
			for (int i = 0; i < sound_source.Length; ++i)
			{
                if (sound_source[i].isPlaying)
                {
				    continue;
                }
                sound_source[i].outputAudioMixerGroup = Game.AudioMixer.FindMatchingGroups("Sound")[0];
				return sound_source[i];
            }
			return null;
		}
	}
}
