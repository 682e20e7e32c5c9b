/*
 * On Start, Unity Ads is initialised with gameId. ShowUnityAds plays the rewarded placement when
 * it is ready, and reports it as not ready otherwise. On close, a finished video grants the reward
 * through GameplayControllerLanvodex, while a skipped or failed one shows a message there.
 */
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows rewarded videos through Unity Ads and tells GameplayControllerLanvodex how each ended.
/// </summary>
public class AdsController : MonoBehaviour {

	/// <summary>
	/// The first AdsController to wake becomes the shared instance.
	/// </summary>
	public static AdsController instance;

	public string gameId = "YOUR_UNITY_ADS_GAME_ID";
	private const string rewardedVideo = "rewardedVideo";

	void Awake () {
		if (instance == null) {
			instance = this;
		}
	}

	void Start () {
		Advertisement.Initialize (gameId);
	}

	public void ShowUnityAds () {
		if (Advertisement.IsReady (rewardedVideo)) {
			// HandleShowResult receives the result when the video closes.
			Advertisement.Show (rewardedVideo, new ShowOptions { resultCallback = HandleShowResult });
		} else {
			GameplayControllerLanvodex.instance.VideoNotLoadedOrUserSkippedTheVideo ("Video Not Ready, Try Again Later!");
		}
	}

	private void HandleShowResult (ShowResult result) {
		if (result == ShowResult.Finished) {
			GameplayControllerLanvodex.instance.VideoWatchedGivePlayerLives ();
		} else if (result == ShowResult.Skipped) {
			GameplayControllerLanvodex.instance.VideoNotLoadedOrUserSkippedTheVideo ("Video Skipped, No Reward!");
		} else {
			GameplayControllerLanvodex.instance.VideoNotLoadedOrUserSkippedTheVideo ("Video Failed, Try Again Later!");
		}
	}
}
