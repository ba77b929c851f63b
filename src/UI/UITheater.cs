/*
 * Loads the named clip, logs its length and waits that many seconds in a coroutine before calling
 * onFinish. A missing clip logs an error and waits zero seconds, so onFinish still runs.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Video;

namespace Fenratro.UI
{
    /// <summary>
    /// Plays a full-screen video from Video/ and calls back when it has run its length.
    /// </summary>
    public class UITheater : UIWindow
    {
        private const string VideoPath = "Video/{0}";

        public void PlayVideo(string movieId, Action onFinish)
        {
            VideoClip clip = Game.Resource.Load<VideoClip>(string.Format(VideoPath, movieId));
            if (clip == null)
                Debug.LogError("[UI] UITheater finds no video " + movieId);
            else
                Log($"UITheater plays {movieId} ({clip.length:0.##} s)");
            // Cancels any wait from an earlier call, so only the latest onFinish fires.
            StopAllCoroutines();
            StartCoroutine(Play(clip == null ? 0 : (float)clip.length, onFinish));
        }

        private IEnumerator Play(float seconds, Action onFinish)
        {
            yield return new WaitForSeconds(seconds);
            onFinish?.Invoke();
        }
    }
}
