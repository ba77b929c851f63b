/*
 * Tests the music player and sound playback that Game builds, by driving frames with GameHost and
 * reading the audio sources and mixer groups back. Music sources are found by their "Source_" name
 * prefix and clip name, and sound sources by their fixed names. Dispose restores
 * GameConfig.MusicVolume because one test changes it and the setting is shared by every test.
 */
using System;
using System.Linq;
using Fenratro.Events;
using UnityEngine;
using Xunit;

namespace Fenratro.Tests
{
    /// <summary>
    /// The music player that Game builds, on the stand-in's audio sources and mixer.
    /// </summary>
    public class MusicTests : IDisposable
    {
        /// <summary>
        /// The sound clip played in the sound test; its clip name is expected to be the file name
        /// without folder or extension.
        /// </summary>
        private const string Click = "Audio/Sound/UI/UISE_upgrade01.wav";

        public void Dispose()
        {
            GameConfig.MusicVolume = 1;
        }

        /// <summary>
        /// Single throws when no source or more than one source has the name, so each lookup also
        /// checks that the name is unique.
        /// </summary>
        private static AudioSource Source(string name) => UnityEngine.Object.FindObjectsOfType<AudioSource>().Single(s => s.name == name);

        /// <summary>
        /// Matches the clip name without its ".wav" extension, unlike the names passed to
        /// ChangeMusic.
        /// </summary>
        private static AudioSource Playing(string clip) => UnityEngine.Object.FindObjectsOfType<AudioSource>().Single(s => s.name.StartsWith("Source_") && s.clip?.name == clip);

        [Fact]
        public void ACrossfadeEndsWithTheNewTrackAtFullVolumeAndDropsChangesMeanwhile()
        {
            GameHost.BootToMenu();
            var theme = Playing("In_theme_01");

            // A fade of 1 s, so halfway through (0.5 s) both tracks are expected to sit near half
            // volume.
            Game.MusicPlayer.ChangeMusic("In_bgm_01.wav", 1);
            GameHost.Run(0.5f);
            var next = Playing("In_bgm_01");
            Assert.InRange(theme.volume, 0.4f, 0.6f);
            Assert.InRange(next.volume, 0.4f, 0.6f);
            // A change requested while a crossfade runs is dropped, so current_music still names
            // the fading-in track.
            Game.MusicPlayer.ChangeMusic("In_bgm_02.wav", 0);
            Assert.Equal("In_bgm_01.wav", Game.MusicPlayer.current_music);

            // A further 0.6 s takes the fade past its full second, leaving the old source silent
            // and the new one at full volume.
            GameHost.Run(0.6f);
            Assert.Equal((0f, 1f), (theme.volume, next.volume));
            Assert.Equal(1f, Game.MusicPlayer.Current_Volume);
            // Once the fade is done, the same request is accepted.
            Game.MusicPlayer.ChangeMusic("In_bgm_02.wav", 0);
            Assert.Equal("In_bgm_02.wav", Game.MusicPlayer.current_music);
        }

        [Fact]
        public void ADirectChangeSwapsAtOnceOrGoesOnAtTheTimeAndTheSameTrackOnlyResumesAtTheSetVolume()
        {
            GameHost.BootToMenu();
            // The third argument sets the volume directly, here 0.5.
            Game.MusicPlayer.ChangeMusic("In_bgm_01.wav", 0, 0.5f);
            var source = Playing("In_bgm_01");
            Assert.Equal(0.5f, source.volume);
            GameHost.Run(0.5f);

            // With the fourth argument true, the new track starts at the old one's position, about
            // 0.5 s, and the old source stops.
            Game.MusicPlayer.ChangeMusic("In_bgm_02.wav", 0, 1, true);
            var next = Playing("In_bgm_02");
            Assert.Equal((false, 0.5f), (source.isPlaying, (float)Math.Round(next.time, 1)));
            source = next;

            GameConfig.MusicVolume = 0.8f;
            // Asking again for the playing track leaves its volume at 1, even though the
            // configured music volume is now 0.8.
            Game.MusicPlayer.ChangeMusic("In_bgm_02.wav");
            Assert.Equal(1f, source.volume);
            Game.MusicPlayer.Stop();
            // After Stop, the same track plays again, this time at the configured 0.8.
            Game.MusicPlayer.ChangeMusic("In_bgm_02.wav");
            Assert.True(source.isPlaying);
            Assert.Equal(0.8f, source.volume, 3);
            Game.MusicPlayer.SetPreviewVolume(0.5f);
            Assert.Equal(0.5f, source.volume);

            // An empty name and a file that does not exist both leave the current track and its
            // volume unchanged.
            Game.MusicPlayer.ChangeMusic("", 0);
            Game.MusicPlayer.ChangeMusic("In_none.wav", 0);
            Assert.Equal(("In_bgm_02.wav", 0.5f), (Game.MusicPlayer.current_music, source.volume));

            // Fades the music out over 0.5 s, so 0.6 s of frames bring the volume to zero.
            Game.MusicPlayer.StopByAction(0.5f);
            GameHost.Run(0.6f);
            Assert.Equal(0f, source.volume, 3);
        }

        [Fact]
        public void SoundsPlayIn2DOr3DAndADelayedOneKeepsItsClip()
        {
            GameHost.Boot();
            var parent = new GameObject("speaker");
            parent.transform.position = new Vector3(3, 0, 1);

            // A 3D sound takes its parent's position and is fully spatial (spatialBlend 1); the
            // clip is expected to finish within 1.1 s.
            Game.Event.Send(new SoundEventArgs { SoundPath = Click, Parent = parent, Is3D = true, SoundVolume = 0.5f });
            var source = Source("SoundSource_00");
            Assert.Equal((1f, new Vector3(3, 0, 1), 0.5f), (source.spatialBlend, source.transform.position, source.volume));
            Assert.True(source.isPlaying);
            GameHost.Run(1.1f);
            Assert.False(source.isPlaying);

            // The free SoundSource_00 is reused for a 2D sound, resetting its blend and position.
            Game.Event.Send(new SoundEventArgs { SoundPath = Click, SoundVolume = 1, Delay = 0.2f });
            Assert.Equal((0f, Vector3.zero), (source.spatialBlend, source.transform.localPosition));
            Assert.Equal(("UISE_upgrade01", false), (source.clip.name, source.loop));

            // The delayed sound keeps its source busy, so the next goes to another.
            Game.MusicPlayer.PlayPreviewSound(0.3f);
            Assert.True(source.isPlaying);
            Assert.Equal(0.3f, Source("SoundSource_01").volume);
            Assert.Equal("Sound", Source("SoundSource_01").outputAudioMixerGroup.name);
        }
    }
}
