// Stand-in for Unity Ads (UnityEngine.Advertisements, an ad service), written for this project: no
// video is fetched or shown. A video is ready once Initialize has been called and none is playing;
// the result comes on a later frame, after the video's length in real time, and is what the viewer
// (the host) chose.
using System;
using System.Collections;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>How the viewer ends the next videos: watched to the end, unless the host says otherwise.</summary>
        public static ShowResult ViewerResult = ShowResult.Finished;

        public static float VideoSeconds = 2f;

        static VideoPlayer player;

        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId) => isInitialized = true;

        public static bool IsReady(string placementId) => isInitialized && player == null;

        public static void Show(string placementId, ShowOptions options)
        {
            player = new GameObject("Unity Ads video").AddComponent<VideoPlayer>();
            Object.DontDestroyOnLoad(player);
            player.StartCoroutine(player.Play(options, ViewerResult));
        }

        class VideoPlayer : MonoBehaviour
        {
            internal IEnumerator Play(ShowOptions options, ShowResult result)
            {
                float end = Time.realtimeSinceStartup + VideoSeconds;
                while (Time.realtimeSinceStartup < end) yield return null;
                Destroy(gameObject);
                options?.resultCallback?.Invoke(result);
            }
        }
    }
}
