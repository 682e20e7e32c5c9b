/*
 * Runs the end-of-run flow of a level. GameOver2 waits, then either shows a watch-video prompt or
 * goes straight to the game-over screen. Three flags route the rewarded-video callback,
 * VideoWatchedGivePlayerLives, to one of four rewards: coins, lives, coins from the earn button,
 * or a character unlock. The prompt methods set these flags. Every ending path calls UpdateScore,
 * which handles distance, percent of LevelBreakScore, the per-scene high score and level unlocks,
 * then replays the game-over animator. Coin paths also start a delayed counter that Update uses to
 * tick the displayed coins up to GameController's total.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GameplayControllerLanvodex : MonoBehaviour {
	/// <summary>
	/// Set by CreateInstance in Awake to the first instance that wakes. Later instances leave it
	/// unchanged.
	/// </summary>
	public static GameplayControllerLanvodex instance;
	
	/// <summary>
	/// Source of isPlaying, score, the score texts and the new-high-score marker used throughout.
	/// </summary>
	public SimplePeopleController controller;
	
	/// <summary>
	/// Update shows this every frame unless the run is playing or over.
	/// </summary>
	public GameObject Finger;
	
	/// <summary>
	/// These two panels are always switched together to show or hide the watch-video prompt.
	/// </summary>
	public GameObject gameUIplayerDiedPanel;
	
	public GameObject playerDiedPanel;
	
	/// <summary>
	/// These are hidden while a coin or unlock reward sequence runs and shown again afterwards.
	/// </summary>
	public GameObject yesButton;
	public GameObject noButton;
	
	public GameObject MenuButtons;
	
	public GameObject earnLivesPanel;
	
	public GameObject MovieForCoinsButton;
	
	public GameObject movieForCharacterPanel;
	
	public GameObject presentBox;
	public GameObject confetti;
	public GameObject[] character;
	
	public GameObject unlockCharBtn;
	
	public Text watchVideoText;
	public Text watchVideoText2;
	public Text watchVideoText3;
	
	/// <summary>
	/// Distance that counts as 100% and unlocks the next level. A score of 400 with the default 800
	/// shows 50%.
	/// </summary>
	[SerializeField]
	private float LevelBreakScore = 800;

	public Animator gameOverAnimator;

	/// <summary>
	/// Seconds between InvokeRepeating ticks of incrementTemporaryCoins.
	/// </summary>
	public float timeBetweenCoinIncrement = 0.02f;

	
	[SerializeField]
	private int NumberOfLivesRewarded = 3;
	
	/// <summary>
	/// The coin value on screen. It lags behind GameController.instance.coins after a reward and
	/// catches up one tick at a time.
	/// </summary>
	public int temporaryCurrentCoinCount;

	public Text coinsText;
	public AudioClip AddCoinSound;
	private AudioSource audio;

	/// <summary>
	/// Lets Update start counting. UpdateCoinsOnMenu sets it, and Update clears it once the counter
	/// has caught up.
	/// </summary>
	public bool updateCoinCount= false;
	private bool isGamePaused = false;
	public bool hasLevelBegan = false;
	/// <summary>
	/// Set only by GameOver2. Nothing in this class sets it back to false, so it stays true until
	/// the scene reloads.
	/// </summary>
	public bool gameOver= false;
	/// <summary>
	/// Picks the delay in GameOver2: 5.5 seconds when true, 0.7 seconds otherwise.
	/// </summary>
	public bool becomeZombie=false;
	/// <summary>
	/// When true, each counter tick adds 500 instead of 1. GiveEarnCoinsRewardAfterWatchingVideo
	/// turns it off.
	/// </summary>
	public bool fastCount= false;
	
	/// <summary>
	/// Built in GameOver2, so coroutines that yield on it must start after GameOver2 has run.
	/// </summary>
	private WaitForSeconds longWait;

	public bool showReward = false;
	[SerializeField]
	private Animator rewardPanelAnim;
	
	[SerializeField]
	private Animation earnCoinAnim;

	public Text LevelUnlocked;
	
	[SerializeField]
	private bool earnLivesVideo=false;
	
	[SerializeField]
	private float PercentCompleted;
	[SerializeField]
	private Text PercentText; 
	public Slider PercentSlider;
	
	[SerializeField]
	private bool fromEarnCoinButton=false;
	[SerializeField]
	private bool unlockCharacter=false;
	
	[SerializeField]
	private Animation unlockCharAnim;
	
	/// <summary>
	/// Player index picked by UnlockCharacterAfterWatchingVideo. It starts at 0 and is never reset.
	/// </summary>
	private int unlockCharacterIndex=0;
	[SerializeField]
	private int unlockCharMaxCount = 5;
	[SerializeField]
	private int unlockCharMaxCount2 = 10;
	[SerializeField]
	private int unlockCharBtnCount = 0; 
	
	/// <summary>
	/// Awake hides the menu and coin buttons and the level-unlocked label before any death panel
	/// can appear.
	/// </summary>
	void Awake (){
		CreateInstance ();
		yesButton.SetActive (true);
		noButton.SetActive (true);
		if (MenuButtons != null) {
			MenuButtons.SetActive (false);  // is false until the dead panel is shown so the buttons cannot be pressed before
		}
		if (MovieForCoinsButton != null) {
			MovieForCoinsButton.SetActive(false);
		}
		LevelUnlocked.gameObject.SetActive (false);
	}
	
	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource> ();
		
		// Text and counter both start at the saved total, so nothing counts up until a reward
		// raises the total.
		coinsText.text = GameController.instance.coins + string.Empty;  // converts to string
		temporaryCurrentCoinCount = GameController.instance.coins;

		// When players 8, 11, 29, 12 and 1 are all owned, the unlock button stays hidden and the
		// run counter is left alone.
		if (GameController.instance.playersZenlebex [8] 
		    && GameController.instance.playersZenlebex [11] 
		    && GameController.instance.playersZenlebex [29] 
		    && GameController.instance.playersZenlebex [12] 
		    && GameController.instance.playersZenlebex [1]) {
			if(unlockCharBtn!=null){
				unlockCharBtn.SetActive (false);
			}
		} else {
			// GetInt returns 0 for a missing key, so 0 means the limit was never stored and the
			// default is written.
			if (PlayerPrefs.GetInt ("unlockMaxCount") == 0) {
				PlayerPrefs.SetInt ("unlockMaxCount", unlockCharMaxCount);
			} else {
				unlockCharMaxCount =PlayerPrefs.GetInt ("unlockMaxCount");
			}
			// Run counter: with a limit of 5, stored values 0 to 4 hide the button and step up by
			// one. From the sixth run on, the value is 5, so the button shows on every run without
			// stepping until an unlock resets the counter.
			unlockCharBtnCount = PlayerPrefs.GetInt ("unlockCharCount");
			if (unlockCharBtnCount == unlockCharMaxCount) {
				if(unlockCharBtn!=null){
					unlockCharBtn.SetActive (true);
				}
			} else {
				if(unlockCharBtn!=null){
					unlockCharBtn.SetActive (false);
				}
				unlockCharBtnCount++;
			}
			PlayerPrefs.SetInt ("unlockCharCount", unlockCharBtnCount);
		}
	}
	
	/// <summary>
	/// Keeps the first assignment, so a second copy never replaces the static reference.
	/// </summary>
	void CreateInstance(){
		if (instance == null) {
			instance = this;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (gameOver) {
			// Refreshed every frame after game over, so each counter tick shows up on screen.
			coinsText.text = temporaryCurrentCoinCount + string.Empty;
			
			// updateCoinCount flag is false the the second you start the game, it becomes true after showing the reward panels etc
			if(temporaryCurrentCoinCount < GameController.instance.coins && updateCoinCount){
				// Update runs every frame, so without this check the repeating invoke would be
				// stacked once per frame.
				if(!IsInvoking("incrementTemporaryCoins")){
					// The text stays enlarged while counting, and incrementTemporaryCoins sets it
					// back to normal size when the count ends.
					coinsText.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
					InvokeRepeating("incrementTemporaryCoins",0f,timeBetweenCoinIncrement);
				}
			}else{
				// Once caught up, the flag is dropped, so a later coin gain needs another
				// UpdateCoinsOnMenu before it counts up.
				updateCoinCount = false;
			}
		}

		// During play, the reward panel slides out while the score is under 6. From 6 on it is
		// simply deactivated.
		if (controller.isPlaying && gameOver == false) {
			if(rewardPanelAnim!=null){
				if (controller.score < 6) {
					rewardPanelAnim.Play ("Slide Out");
				} else {
					rewardPanelAnim.gameObject.SetActive (false);
				}
			}
		}
		
		if (controller.isPlaying||gameOver) {
			Finger.SetActive(false);
		} else {
			Finger.SetActive(true);
		}
	}
	
	/// <summary>
	/// With 700 shown, 1000 owned and fastCount off, this takes 300 ticks, about 6 seconds at 0.02
	/// seconds each. With fastCount on, one tick overshoots to 1200 and is clamped back to 1000.
	/// </summary>
	void incrementTemporaryCoins(){
		if (fastCount) {
			temporaryCurrentCoinCount+=500;
		} else {
			++temporaryCurrentCoinCount;
		}
		if (GameController.instance.isSoundEffectOn) {
			audio.PlayOneShot(AddCoinSound);
		}
		// when it reaches the total the animation stops
		if (temporaryCurrentCoinCount >= GameController.instance.coins) {
			// CancelInvoke with no argument stops every pending Invoke on this component, then the
			// exact total is restored.
			CancelInvoke();
			temporaryCurrentCoinCount = GameController.instance.coins;
			coinsText.transform.localScale = Vector3.one;
		}
	}
	
	/// <summary>
	/// Starts the end-of-run flow. The delay is chosen first because both coroutines below yield on
	/// longWait.
	/// </summary>
	public void GameOver2(){
		gameOver = true;
		
		if (becomeZombie) {
			longWait = new WaitForSeconds(5.5f);
		} else {
			longWait = new WaitForSeconds(0.7f);
		}
		
		// Random.Range with ints returns 0 to 9, so values 7 to 9 give a 3-in-10 chance of the
		// prompt. The prompt is only offered when lives is not zero.
		if (Random.Range(0,10)>6 && GameController.instance.lives !=0) {
			StartCoroutine (PromptTheUserToWatchAVideo ());
		} else {
			StartCoroutine(DontWatchVideoInsteadQuit2());
		}
	}


	/// <summary>
	/// Only opens the prompt. The game-over screen comes later from the yes or no path.
	/// </summary>
	private IEnumerator PromptTheUserToWatchAVideo(){
		yield return longWait;

		playerDiedPanel.SetActive(true);
		gameUIplayerDiedPanel.SetActive(true);
	}
	
	/// <summary>
	/// Same as the prompt above, but it waits a fixed 7 seconds through MyCoroutine instead of
	/// longWait.
	/// </summary>
	private IEnumerator PromptTheUserToWatchAVideo2(){
		yield return StartCoroutine (MyCoroutine.WaitForRealSeconds (7f));
		
		playerDiedPanel.SetActive(true);
		gameUIplayerDiedPanel.SetActive(true);
	}
	
	/// <summary>
	/// Opens the lives panel after longWait, so it also depends on GameOver2 having run.
	/// </summary>
	private IEnumerator PromptTheUserToWatchAVideo3(){
		yield return longWait;
		earnLivesPanel.SetActive (true);
		
		if (MenuButtons != null) {
			MenuButtons.SetActive (false);
		}
		
		// reward panel at bottom to show how close to the first break
		if (rewardPanelAnim != null) {
			rewardPanelAnim.gameObject.SetActive (true);
			rewardPanelAnim.Play ("Slide In");
		}
	}

	private IEnumerator GiveDeathPromptCoinsAfterWatchingVideo(){
		// Range 0 to 4 gives 300, 400, 400, 500 or 600. The chance is 2 in 5 for 400 and 1 in 5
		// for each other amount.
		int RewardSelect = Random.Range (0, 5);
		int RewardCoins = 0;
		if (RewardSelect ==0){
			 RewardCoins = 300;
		}else if (RewardSelect == 1){
			 RewardCoins = 400;
		}else if (RewardSelect ==2){
			 RewardCoins = 400;
		}else if (RewardSelect == 3){
			RewardCoins = 500;
		}else if (RewardSelect == 4){
			 RewardCoins = 600;
		}else{
			RewardCoins = 300;
		}

		// Hiding both buttons stops a second press while this sequence plays.
		yesButton.SetActive (false);
		noButton.SetActive (false);
		
		// Coins are added and saved before any wait, so the reward is kept even if the scene
		// changes mid-sequence.
		GameController.instance.coins += RewardCoins;
		GameController.instance.Save ();
		
		watchVideoText.text = "Thank You For Watching!";   
		
		if (earnCoinAnim != null) {
			earnCoinAnim.Play("Explode");
		}
		
		yield return StartCoroutine(MyCoroutine.WaitForRealSeconds(1f));
		
		if (GameController.instance.isSoundEffectOn) {
			MusicController.instance.PlayGoldPotSound();
		}
		
		yield return StartCoroutine(MyCoroutine.WaitForRealSeconds(1f));
		
		watchVideoText.text = "You Have Earned " + RewardCoins + " Coins!";
		
		yield return StartCoroutine(MyCoroutine.WaitForRealSeconds(2f));
		
		if (earnCoinAnim != null) {
			earnCoinAnim.Play("Breath");
		}
		
		playerDiedPanel.SetActive(false);
		gameUIplayerDiedPanel.SetActive(false);
		yesButton.SetActive (true);
		noButton.SetActive (true);

		// Resets the prompt text for the next time the panel opens.
		watchVideoText.text = "Watch Video & Earn Some Gold Coins?";
		AppAdvisory.SharingSystem.VSSHARE.DOOpenScreenshotButton();
		
		// Score and unlock results are computed only now, after the reward panel closes.
		UpdateScore();

		gameOverAnimator.gameObject.SetActive(true);
		gameOverAnimator.SetTrigger("GameOver");
		
		if (MenuButtons != null) {
			MenuButtons.SetActive (true);
		}
		
		if (MovieForCoinsButton != null) {
			MovieForCoinsButton.SetActive (true);
		}
		
		// reward panel at bottom to show how close to the first break
		if (rewardPanelAnim != null) {
			rewardPanelAnim.gameObject.SetActive (true);
			rewardPanelAnim.Play ("Slide In");
		}
		
		showReward = true;

		// Lets Update count the new coins up on the menu.
		StartCoroutine (UpdateCoinsOnMenu());
	}
	
	private IEnumerator GiveExtraLivesAfterWatchingVideo(){
		
		// Adds NumberOfLivesRewarded and saves at once, before the thank-you texts.
		GameController.instance.lives = GameController.instance.lives + NumberOfLivesRewarded;
		
		GameController.instance.Save ();
		
		watchVideoText2.text = "Thank You For Watching!";   
		
		yield return StartCoroutine(MyCoroutine.WaitForRealSeconds(0.5f));
		
		watchVideoText2.text = "You Have Earned 10 Lives!"; 
		
		if (GameController.instance.isSoundEffectOn) {
			MusicController.instance.PlayGoldPotSound();
		}
		
		yield return StartCoroutine(MyCoroutine.WaitForRealSeconds(1.3f));
		
		// Unlike the coin paths, this one does not start UpdateCoinsOnMenu.
		earnLivesPanel.SetActive (false);

		AppAdvisory.SharingSystem.VSSHARE.DOOpenScreenshotButton();
		
		UpdateScore();
		
		gameOverAnimator.gameObject.SetActive(true);
		gameOverAnimator.SetTrigger("GameOver");
		
		if (MenuButtons != null) {
			MenuButtons.SetActive (true);
		}
		
		if (MovieForCoinsButton != null) {
			MovieForCoinsButton.SetActive (true);
		}
		
		// reward panel at bottom to show how close to the first break
		if (rewardPanelAnim != null) {
			rewardPanelAnim.gameObject.SetActive (true);
			rewardPanelAnim.Play ("Slide In");
		}
		
		// reset var
		earnLivesVideo = false;
	}

	/// <summary>
	/// Has effect only after game over. It swaps the game-over and prompt panels for the lives
	/// panel.
	/// </summary>
	public void OpenLivesRewardPanel(){
		if (gameOver) {
			watchVideoText2.text = "Get 10 Free";
			ShopLivesController.instance.buyLivesText.text = "Buy 30 Lives";

			gameOverAnimator.gameObject.SetActive (false);
			playerDiedPanel.gameObject.SetActive (false);
			gameUIplayerDiedPanel.SetActive (false);
			
			earnLivesPanel.SetActive (true);   // the get 10 lives and buy lives page
		}
	}

	/// <summary>
	/// Resets the shop's lives texts, buttons and flag, and clears earnLivesVideo before returning
	/// to the game-over screen.
	/// </summary>
	public void CloseLivesRewardPanel(){
		earnLivesPanel.SetActive(false);
		watchVideoText2.text = "Get 10 Free";
		ShopLivesController.instance.buyLivesText.text = "Buy 30 Lives";
		ShopLivesController.instance.buyCoinForLivesBTN.SetActive(false);
		ShopLivesController.instance.buyLivesBTN.interactable = true;
		ShopLivesController.instance.fromEarnLives = false;
		earnLivesVideo = false;
		
		AppAdvisory.SharingSystem.VSSHARE.DOOpenScreenshotButton();
		
		UpdateScore();

		gameOverAnimator.gameObject.SetActive(true);
		gameOverAnimator.SetTrigger("GameOver");
		
		if (MenuButtons != null) {
			MenuButtons.SetActive (true);
		}
		
		if (MovieForCoinsButton != null) {
			MovieForCoinsButton.SetActive (true);
		}
		
		// reward panel at bottom to show how close to the first break
		if (rewardPanelAnim != null) {
			rewardPanelAnim.gameObject.SetActive (true);
			rewardPanelAnim.Play ("Slide In");
		}
	}
	
	/// <summary>
	/// The no-video path. Clearing the coin and unlock flags makes a later video completion fall
	/// back to death-prompt coins.
	/// </summary>
	public void DontWatchVideoInsteadQuit(){
		playerDiedPanel.SetActive(false);
		gameUIplayerDiedPanel.SetActive(false);
		confetti.SetActive (false);
		if (movieForCharacterPanel != null) {
			movieForCharacterPanel.SetActive(false);
		}
		fromEarnCoinButton = false;
		unlockCharacter = false;
		AppAdvisory.SharingSystem.VSSHARE.DOOpenScreenshotButton();
		
		UpdateScore();
		
		gameOverAnimator.gameObject.SetActive(true);
		gameOverAnimator.SetTrigger("GameOver");

		if (MenuButtons != null) {
			MenuButtons.SetActive (true);
		}
		
		if (MovieForCoinsButton != null) {
			MovieForCoinsButton.SetActive (true);
		}
		
		// reward panel at bottom to show how close to the first break
		if (rewardPanelAnim != null) {
			rewardPanelAnim.gameObject.SetActive (true);
			rewardPanelAnim.Play ("Slide In");
		}

		showReward = true;
		
		StartCoroutine (UpdateCoinsOnMenu());
	}
	
	/// <summary>
	/// Same steps as DontWatchVideoInsteadQuit, run after longWait when GameOver2 skips the prompt.
	/// </summary>
	IEnumerator DontWatchVideoInsteadQuit2(){
		
		yield return longWait;
		
		playerDiedPanel.SetActive(false);
		gameUIplayerDiedPanel.SetActive(false);
		confetti.SetActive (false);
		if (movieForCharacterPanel != null) {
			movieForCharacterPanel.SetActive(false);
		}
		fromEarnCoinButton = false;
		unlockCharacter = false;
		AppAdvisory.SharingSystem.VSSHARE.DOOpenScreenshotButton();
		
		UpdateScore();

		gameOverAnimator.gameObject.SetActive(true);
		gameOverAnimator.SetTrigger("GameOver");
		
		if (MenuButtons != null) {
			MenuButtons.SetActive (true);
		}
		
		if (MovieForCoinsButton != null) {
			MovieForCoinsButton.SetActive (true);
		}
		
		// reward panel at bottom to show how close to the first break
		if (rewardPanelAnim != null) {
			rewardPanelAnim.gameObject.SetActive (true);
			rewardPanelAnim.Play ("Slide In");
		}
		
		showReward = true;
		
		StartCoroutine (UpdateCoinsOnMenu());
	}
	
	/// <summary>
	/// Public way to restart the delayed coin count.
	/// </summary>
	public void updateCoin(){
		StartCoroutine (UpdateCoinsOnMenu());
	}
	
	private IEnumerator UpdateCoinsOnMenu(){
		
		// Waits 1.5 seconds through MyCoroutine, then lets Update begin counting.
		yield return StartCoroutine(MyCoroutine.WaitForRealSeconds(1.5f));

		updateCoinCount = true;
	}
	
	public void WatchVideoToEarnExtraLives(){
		AdsController.instance.ShowUnityAds ();
	}
	
	/// <summary>
	/// Unlike the first variant, this one marks the coming completion as a lives reward.
	/// </summary>
	public void WatchVideoToEarnExtraLives2(){
		AdsController.instance.ShowUnityAds ();
		earnLivesVideo = true;
	}

	/// <summary>
	/// Priority is lives, then the earn-coin button, then the character unlock. With no flag set,
	/// it gives the death-prompt coins.
	/// </summary>
	public  void VideoWatchedGivePlayerLives(){
		if (earnLivesVideo) {
			StartCoroutine (GiveExtraLivesAfterWatchingVideo ());
		} else if (fromEarnCoinButton) {
			StartCoroutine(GiveEarnCoinsRewardAfterWatchingVideo());
		} else if (unlockCharacter) {
			StartCoroutine(UnlockCharacterAfterWatchingVideo());
		} else {
			StartCoroutine (GiveDeathPromptCoinsAfterWatchingVideo ());
		}
	}
	
	/// <summary>
	/// The message goes to the lives panel text when a lives video was requested, otherwise to the
	/// coin prompt text.
	/// </summary>
	public void VideoNotLoadedOrUserSkippedTheVideo(string message){  // string passed as argument if ad was not ready
		
		if (!earnLivesVideo) {
			watchVideoText.text = message;
		} else {
			watchVideoText2.text = message;
		}
	}
	
	private void UpdateScore(){
		
		controller.scoreTexts[1].text = controller.score + " m"; // text that updates how far you ran

		// LevelBreakScore is a float, so the division is in floats. A score of 412 gives 41200 /
		// 800 = 51.5, which rounds to 52.
		PercentCompleted = Mathf.Round (controller.score * 100 / LevelBreakScore);
		PercentText.text = PercentCompleted + " %";
		PercentSlider.value = PercentCompleted;						// slider attached to the percent completed icon when you die
		
		// Each listed scene has its own high score field. Other scenes skip the high score, but
		// still get the percent and UnlockLevelCheck.
		if (Application.loadedLevelName == "Level1") {
			int HighScoreValue = GameController.instance.highScore;
			
			
			GameController.instance.currentScore = controller.score;
			// The comparison is strict, so equalling the high score does not show the
			// new-high-score marker.
			if (controller.score > HighScoreValue) {
				
				GameController.instance.highScore = GameController.instance.currentScore; 
				
				GameController.instance.Save ();  
				controller.newHighScore.gameObject.SetActive (true);
				
			}
			controller.scoreTexts[2].text = GameController.instance.highScore + " m";
			
		} else if (Application.loadedLevelName == "Level2A") {
			int HighScoreValue = GameController.instance.highScore2;
			
			GameController.instance.currentScore = controller.score;
			
			if (controller.score > HighScoreValue) {
				GameController.instance.highScore2 = GameController.instance.currentScore;
				GameController.instance.Save ();
				controller.newHighScore.gameObject.SetActive (true);
			}
			controller.scoreTexts[2].text = GameController.instance.highScore2 + " m";
		} else if (Application.loadedLevelName == "Level3A") {
			int HighScoreValue = GameController.instance.highScore3;
			
			GameController.instance.currentScore = controller.score;
			
			if (controller.score > HighScoreValue) {
				GameController.instance.highScore3 = GameController.instance.currentScore;
				GameController.instance.Save ();
				controller.newHighScore.gameObject.SetActive (true);
			}
			controller.scoreTexts[2].text = GameController.instance.highScore3 + " m";
		} else if (Application.loadedLevelName == "Level4A") {
			int HighScoreValue = GameController.instance.highScore4;
			
			GameController.instance.currentScore = controller.score;
			
			if (controller.score > HighScoreValue) {
				GameController.instance.highScore4 = GameController.instance.currentScore;
				GameController.instance.Save ();
				controller.newHighScore.gameObject.SetActive (true);
			}
			controller.scoreTexts[2].text = GameController.instance.highScore4 + " m";
		} else if (Application.loadedLevelName == "Level5B") {
			int HighScoreValue = GameController.instance.highScore5;
			
			GameController.instance.currentScore = controller.score;
			
			if (controller.score > HighScoreValue) {
				GameController.instance.highScore5 = GameController.instance.currentScore;
				GameController.instance.Save ();
				controller.newHighScore.gameObject.SetActive (true);
			}
			controller.scoreTexts[2].text = GameController.instance.highScore5 + " m";
		} else if (Application.loadedLevelName == "Level6") {
			int HighScoreValue = GameController.instance.highScore6;
			
			GameController.instance.currentScore = controller.score;
			
			if (controller.score > HighScoreValue) {
				GameController.instance.highScore6 = GameController.instance.currentScore;
				GameController.instance.Save ();
				controller.newHighScore.gameObject.SetActive (true);
			}
			controller.scoreTexts[2].text = GameController.instance.highScore6 + " m";
		}
		
		UnlockLevelCheck();
	}

	private void UnlockLevelCheck(){
		// Reaching LevelBreakScore in LevelN unlocks levelsZenlebex[N]. Level6 has no entry, so
		// nothing unlocks after it.
		if (controller.score >= LevelBreakScore) {
			if (SceneManager.GetActiveScene().name == "Level1"){
				// Runs only while the entry is still locked, so confetti and the label show once
				// per unlock.
				if(GameController.instance.levelsZenlebex[1]==false){  
					confetti.SetActive(true);
					GameController.instance.levelsZenlebex[1] = true;
					GameController.instance.Save();
					LevelUnlocked.gameObject.SetActive(true);
				}
			}else if (SceneManager.GetActiveScene().name == "Level2A"){
				if(GameController.instance.levelsZenlebex[2]==false){
					confetti.SetActive(true);
					GameController.instance.levelsZenlebex[2] = true;
					GameController.instance.Save();
					LevelUnlocked.gameObject.SetActive(true);
				}
			}else if (SceneManager.GetActiveScene().name == "Level3A"){
				if(GameController.instance.levelsZenlebex[3]==false){
					confetti.SetActive(true);
					GameController.instance.levelsZenlebex[3] = true;
					GameController.instance.Save();
					LevelUnlocked.gameObject.SetActive(true);
				}
			}else if (SceneManager.GetActiveScene().name == "Level4A"){
				if(GameController.instance.levelsZenlebex[4]==false){
					confetti.SetActive(true);
					GameController.instance.levelsZenlebex[4] = true;
					GameController.instance.Save();
					LevelUnlocked.gameObject.SetActive(true);
				}
			}else if (SceneManager.GetActiveScene().name == "Level5B"){
				if(GameController.instance.levelsZenlebex[5]==false){
					confetti.SetActive(true);
					GameController.instance.levelsZenlebex[5] = true;
					GameController.instance.Save();
					LevelUnlocked.gameObject.SetActive(true);
				}
			}
		}
	}
	
	
	/// <summary>
	/// Time.timeScale is global and survives scene loads, so a paused game is resumed before
	/// leaving.
	/// </summary>
	public void GoToMapButton(){
		if (Time.timeScale == 0) {
			Time.timeScale = 1;
		}
		Application.LoadLevel ("LevelMenu");
		if (LoadingScreen.instance != null) {
			LoadingScreen.instance.PlayLoadingScreen (); 
		}
	}
	
	public void RestartCurrentLevelButton(){
		if (Time.timeScale == 0) {
			Time.timeScale = 1;
		}
		// Reloads the current scene by name, which resets every field of this class.
		Application.LoadLevel(Application.loadedLevelName);
		if (LoadingScreen.instance != null) {
			LoadingScreen.instance.PlayLoadingScreen (); 
		}
	}

	/// <summary>
	/// Earn-coin button path. It shows the prompt and sets only fromEarnCoinButton among the three
	/// routing flags.
	/// </summary>
	public void PrompUserToWatchVideo(){
		
		gameOverAnimator.gameObject.SetActive (false);
		
		earnLivesPanel.SetActive (false);
		
		if (rewardPanelAnim != null) rewardPanelAnim.gameObject.SetActive(false);
		
		if (movieForCharacterPanel != null) {
			movieForCharacterPanel.SetActive(false);
		}
		
		playerDiedPanel.SetActive(true);
		gameUIplayerDiedPanel.SetActive(true);
		yesButton.SetActive (true);
		noButton.SetActive (true);
		fromEarnCoinButton = true;
		unlockCharacter = false;
		earnLivesVideo = false;
	}
	
	/// <summary>
	/// Shows the character video panel and routes the next completion to the unlock.
	/// </summary>
	public void PrompUserToWatchVideoForChar(){
		gameOverAnimator.gameObject.SetActive (false);
		
		earnLivesPanel.SetActive (false);
		
		playerDiedPanel.SetActive(false);
		
		if (rewardPanelAnim != null) rewardPanelAnim.gameObject.SetActive(false);
		
		if (movieForCharacterPanel != null) {
			movieForCharacterPanel.SetActive(true);
		}
		
		gameUIplayerDiedPanel.SetActive(true);
		fromEarnCoinButton = false;
		unlockCharacter = true;
		earnLivesVideo = false;
	}
	
	
	private IEnumerator GiveEarnCoinsRewardAfterWatchingVideo(){
		// Same reward table and sequence as the death-prompt coins, but it also clears fastCount
		// and fromEarnCoinButton at the end.
		int RewardSelect = Random.Range (0, 5);
		int RewardCoins = 0;
		if (RewardSelect ==0){
			RewardCoins = 300;
		}else if (RewardSelect == 1){
			RewardCoins = 400;
		}else if (RewardSelect ==2){
			RewardCoins = 400;
		}else if (RewardSelect == 3){
			RewardCoins = 500;
		}else if (RewardSelect == 4){
			RewardCoins = 600;
		}else{
			RewardCoins = 300;
		}
		
		yesButton.SetActive (false);
		noButton.SetActive (false);
		
		GameController.instance.coins += RewardCoins;
		GameController.instance.Save ();
		
		watchVideoText.text = "Thank You For Watching!";   
		
		if (earnCoinAnim != null) {
			earnCoinAnim.Play("Explode");
		}
		
		yield return StartCoroutine(MyCoroutine.WaitForRealSeconds(1f));
		
		if (GameController.instance.isSoundEffectOn) {
			MusicController.instance.PlayGoldPotSound();
		}
		
		yield return StartCoroutine(MyCoroutine.WaitForRealSeconds(1f));
		
		watchVideoText.text = "You Have Earned " + RewardCoins + " Coins!";
		
		yield return StartCoroutine(MyCoroutine.WaitForRealSeconds(2f));
		
		if (earnCoinAnim != null) {
			earnCoinAnim.Play("Breath");
		}
		
		playerDiedPanel.SetActive(false);
		gameUIplayerDiedPanel.SetActive(false);
		yesButton.SetActive (true);
		noButton.SetActive (true);
		
		watchVideoText.text = "Watch Video & Earn Some Gold Coins?";
		AppAdvisory.SharingSystem.VSSHARE.DOOpenScreenshotButton();
		
		UpdateScore();
		
		gameOverAnimator.gameObject.SetActive(true);
		gameOverAnimator.SetTrigger("GameOver");
		
		if (MenuButtons != null) {
			MenuButtons.SetActive (true);
		}
		
		if (MovieForCoinsButton != null) {
			MovieForCoinsButton.SetActive (true);
		}
		
		// reward panel at bottom to show how close to the first break
		if (rewardPanelAnim != null) {
			rewardPanelAnim.gameObject.SetActive (true);
			rewardPanelAnim.Play ("Slide In");
		}
		
		showReward = true;
		
		fastCount = false;
		
		StartCoroutine (UpdateCoinsOnMenu());
		
		// Cleared last, so any completion before this point is still routed to this reward.
		fromEarnCoinButton = false;
	}
	
	private IEnumerator UnlockCharacterAfterWatchingVideo(){
		confetti.SetActive(true);
		unlockCharBtn.SetActive (false);
		
		// Resets the run counter to 0 and stores the second limit. With 10, the button reappears
		// on the eleventh run after this one.
		unlockCharBtnCount = 0;
		PlayerPrefs.SetInt ("unlockCharCount", unlockCharBtnCount);
		PlayerPrefs.SetInt ("unlockMaxCount", unlockCharMaxCount2);
		
		yesButton.SetActive (false);
		noButton.SetActive (false);

		// Each branch implies the earlier players are owned, so this picks the first missing
		// player in the order 8, 12, 29, 1, 11.
		if (!GameController.instance.playersZenlebex [8]) {
			unlockCharacterIndex = 8;
		} else if (GameController.instance.playersZenlebex [8] && !GameController.instance.playersZenlebex [12]) {
			unlockCharacterIndex = 12;
		} else if (GameController.instance.playersZenlebex [12] && !GameController.instance.playersZenlebex [29]) {
			unlockCharacterIndex = 29;
		} else if (GameController.instance.playersZenlebex [29] && !GameController.instance.playersZenlebex [1]) {
			unlockCharacterIndex = 1;
		} else if (GameController.instance.playersZenlebex [1] && !GameController.instance.playersZenlebex [11]) {
			unlockCharacterIndex = 11;
		}

		GameController.instance.playersZenlebex [unlockCharacterIndex] = true;
		// The unlocked player also becomes the selected one.
		GameController.instance.selectedPlayerZenlebex = unlockCharacterIndex;
		
		GameController.instance.Save ();
		
		watchVideoText3.text = "Thank You For Watching!";   

		presentBox.SetActive (false);
		
		yield return StartCoroutine(MyCoroutine.WaitForRealSeconds(1f));
		// The two waits add up to 1.5 seconds before the unlock sound.
		yield return StartCoroutine(MyCoroutine.WaitForRealSeconds(0.5f));
		if (GameController.instance.isSoundEffectOn) {
			MusicController.instance.PlayUnlockCharSound();
		}
		
		// The array is indexed 0..4 while the player indices are 8, 12, 29, 1, 11, so the loop
		// keeps the slot of the unlocked player and the chain below shows it.
		for (int i = 0; i < character.Length; i++) {
			if (i == System.Array.IndexOf (new int[] {8, 12, 29, 1, 11}, unlockCharacterIndex)) {
				continue;
			} else {
				character[i].SetActive (false);
			}
		}

		if (unlockCharacterIndex == 8) {
			character [0].SetActive (true);
			watchVideoText3.text = "You Have Unlocked Build-it Bob!";
		} else if (unlockCharacterIndex == 12) {
			character [1].SetActive (true);
			watchVideoText3.text = "You Have Unlocked Colin Coffin!";
		} else if (unlockCharacterIndex == 29) {
			character [2].SetActive (true);
			watchVideoText3.text = "You Have Unlocked Oven Mitt!";
		} else if (unlockCharacterIndex == 1) {
			character [3].SetActive (true);
			watchVideoText3.text = "You Have Unlocked Pompom!";
		} else if (unlockCharacterIndex == 11) {
			character [4].SetActive (true);
			watchVideoText3.text = "You Have Unlocked Jailbird!";
		}

		// Only No comes back, and DontWatchVideoInsteadQuit also clears unlockCharacter.
		noButton.SetActive(true);

		// The flag drops after 8.5 seconds unless No was pressed first.
		yield return StartCoroutine(MyCoroutine.WaitForRealSeconds(8.5f));
		
		unlockCharacter = false;
	}
}
