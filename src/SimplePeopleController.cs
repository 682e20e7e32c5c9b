/*
 * Drives the player in an endless runner: Awake applies the chosen character and saved gear,
 * Update turns taps into starting play and switching direction, moves the transform each frame and
 * runs the timed states, and the trigger and particle callbacks apply pickups and hazards. Speed
 * is recomputed by Accelerate every timeBetweenAccel seconds from the score band and the dash or
 * nitro state, while the CountScore coroutine adds points every 1.5 seconds. Health, score, coins,
 * the timers and the size and shield flags are shared fields that these paths read and write in
 * Unity's frame order. Health at zero, a negative score or a fall below playerMinYPosition while
 * playing each end in gameOver, which banks coins, spends a life and saves through GameController.
 */
using AppAdvisory.SharingSystem;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Needs an AudioSource on the same object, an Animator on it or a child, and the GameController,
/// GameplayControllerLanvodex, LoadingScreen and pooler singletons in the scene before Awake and
/// Update run.
/// </summary>
public class SimplePeopleController : MonoBehaviour
{
    /// <summary>
    /// Static, so there is one value shared by all instances. Update overwrites it with
    /// Time.smoothDeltaTime at the top of each frame.
    /// </summary>
    public static float GlobalSmoothDeltaTime;


    /// <summary>
    /// Set to the same smoothed value each Update. Every timer, the colour fade and the movement in
    /// this class advance by it, not by Time.deltaTime.
    /// </summary>
    public static float GlobalDeltaTime;
    public Transform MyTransform;
    /// <summary>
    /// After setSelectedCharacter, only the entry at GameController's selectedPlayerZenlebex stays
    /// active.
    /// </summary>
    public GameObject[] Character;

 
    /// <summary>
    /// Used by fixed index: 1 is shown on speed bands, 3 on hurts, 8 on shrinking, 9 on drinking a
    /// Posion, 2, 7 or 9 at random on a dash pickup, and one of 4 to 6 at game over. The array
    /// needs at least ten entries.
    /// </summary>
    public GameObject[] Dialog;
    /// <summary>
    /// Index of the game-over dialog. Awake replaces this default with 4, 5 or 6.
    /// </summary>
    int DialogSelect = 4;


    public GameObject FrontCollider;
    GameObject Fork;
    GameObject Hammer;
    public GameObject Shield;


    /// <summary>
    /// Gear flags set in setAccessory from saved prefs. haveShield is also raised by a Shield2
    /// pickup.
    /// </summary>
    public bool haveFork;
    public bool haveShield;
    public bool haveCoinMagnet;
    public bool haveNitro;
    public bool haveShrinkPosion;
    public bool haveEnlargePosion;
    /// <summary>
    /// Raised by Spike and Bomb hits. Update consumes it in the same frame to flash damageImage,
    /// and clears it through Decelerate.
    /// </summary>
    public bool obstacleHit;
    bool inTheAir;
    public bool isDead;
    /// <summary>
    /// Current forward speed in units per second. Update multiplies it by the smoothed step to move
    /// the transform.
    /// </summary>
    public float speed;
    /// <summary>
    /// Active speed cap. It is rebuilt from maxspeed2 plus a score-band bonus on each normal
    /// Accelerate tick, and dash speed is built on top of it.
    /// </summary>
    public float maxspeed3;
    public float startspeed = 8;
    public float midspeed = 10;
    public float maxspeed = 13;
    public float maxspeed2 = 14;
    /// <summary>
    /// Added twice on top of maxspeed3 while a dash is active.
    /// </summary>
    public float dashSpeed = 3;
    public float NitroSpeed = 23;
    public float JumpForwardSpeed = 3;
    float tempSpeed;
    /// <summary>
    /// Seconds between Accelerate calls, measured by timer.
    /// </summary>
    public float timeBetweenAccel = 0.15f;
    float timer;
    public Text speedText;
    public Slider speedSlider;
    float originalSpeed;
    public float reduceSpeed;
    public GameObject health200Icon;


    public Slider healthSlider;
    /// <summary>
    /// Used only when the CoinMagnet gear is off. With that gear on, health starts at 200.
    /// </summary>
    public float startHealth = 100;
    public float health;
    public bool damaged;
    Vector3 direction;
    Vector3 forward;
    Vector3 newLocalPos;


    public GameObject particleSys;
    public GameObject particleSys2;
    public GameObject particleSys3;
    public GameObject particleSys4;
    public GameObject particleSys5;
    public GameObject particleSysRed;
    public GameObject particleSysBlue;
    public GameObject particleSysGreen;
    public GameObject particleSuperCharged;
    /// <summary>
    /// Spawn intervals for the supercharge particle loops. setSuperChargeParticle picks them from
    /// the saved Resolution value.
    /// </summary>
    WaitForSeconds shortWait;
    WaitForSeconds shortWait2;
    /// <summary>
    /// One flag per score band, so Dialog[1] appears at most once per band in a run. The nitro and
    /// dash branches of Accelerate share them.
    /// </summary>
    bool ShowDialog;
    bool ShowDialog2;
    bool ShowDialog3;
    bool ShowDialog4;
    bool ShowDialog5;
    bool ShowDialog6;
    bool ShowDialog7;
    bool ShowDialog8;


    public Button restartButton;
    public Button menuButton;
    public Animator gameOverAnimator;
    public Text newHighScore;
    public Image background;


    /// <summary>
    /// Only CountScore raises it in this class. A negative value ends the run through the death
    /// checks in Update.
    /// </summary>
    public int score;
    public Text scoreInGameText;
    public Text[] scoreTexts;


    /// <summary>
    /// Coins collected this run. gameOver adds it to GameController's bank, doubled first if
    /// doubleCoins is set.
    /// </summary>
    public int goldCoinCount;
    public Text goldCoinInGameText;


    /// <summary>
    /// Gems counted toward the next coin. GemToGold resets it to 0 when it reaches 3.
    /// </summary>
    public int gemCount;
    public Text gemInGameText;
    public LayerMask whatisGround;
    /// <summary>
    /// True from the first accepted tap until a death path clears it. Most of Update, CountScore
    /// and the tag handling in OnTriggerEnter act only while it is set.
    /// </summary>
    public bool isPlaying = false;
    public Transform contactPoint;


    public AudioClip coin_pickup;
    public AudioClip Player_Hurt;
    public AudioClip WoodSound;
    public AudioClip ZombieHurt;
    public AudioClip GameOverSound;
    public AudioClip PowerUpSound;
    public AudioClip PowerUpSound2;
    public AudioClip GemSound;
    public AudioClip DrinkSound;
    public AudioClip GoldPotSound;
    AudioSource audio;
    [SerializeField]
    private AudioClip Explosion;

    
    /// <summary>
    /// Awake replaces it with the first Animator found on this object or its children.
    /// </summary>
    public Animator animator;
    public bool haveJumper;
    /// <summary>
    /// Set while an enlarge effect runs. It makes enemies, spikes, bombs, fire and coconuts
    /// harmless.
    /// </summary>
    public bool growBig;
    public bool shrink;
    /// <summary>
    /// Seconds each size phase lasts, measured by timer2.
    /// </summary>
    public float timeBig = 5;
    float timer2;
    /// <summary>
    /// Accelerate ramps speed only while both this and accelerate2 are false.
    /// </summary>
    public bool accelerate;
    float timer3;
    public float timeAccelerate = 5;
    /// <summary>
    /// Dash state from an Accelerator2 pickup. It lasts timeAccelerate seconds, measured by timer3.
    /// </summary>
    public bool accelerate2;
    /// <summary>
    /// Marks a shield that came from a Shield2 pickup, which times out after ShieldTime. A gear
    /// shield leaves this false, so it never times out.
    /// </summary>
    public bool gotShield;
    float timer4;
    public float ShieldTime = 7;
    /// <summary>
    /// Falling below this Y while playing is a fall death. Zero health starts the zombie coroutine
    /// only while the player is still above it.
    /// </summary>
    public float playerMinYPosition;

    public bool showAcelParticle;
    public bool showNitroParticle;
    public Image damageImage;
    public bool healthDeath;
    public bool fallDeath;
    public bool turnOffPlayer;
    public bool lyingDown;
    bool normalDeath;
    public float flashSpeed = 5f;
    /// <summary>
    /// Red at alpha 120/255, applied to damageImage on the frame of a hit.
    /// </summary>
    public Color flashColour = new Color(1f, 0f, 0f, 120f / 255f);
    public bool DisableScalePlus;
    /// <summary>
    /// Makes Update start CountScore only once. Nothing in this class clears it.
    /// </summary>
    bool startedCountingScore;
    /// <summary>
    /// Cached once so the score loop does not allocate a new wait on every pass.
    /// </summary>
    WaitForSeconds ScoreCountInterval = new WaitForSeconds(1.5f);

    [SerializeField]
    private bool noLives;


    //*Main gameplay*//


    // Use this for initialization
    void Awake()
    {
        // Character and gear are applied first. setAccessory sets health, shield, nitro and size,
        // and the lines below leave those alone apart from shrink.
        setSelectedCharacter();
        setAccessory();
        // Must run before any particle coroutine yields on shortWait or shortWait2.
        setSuperChargeParticle();

        isDead = false;
        // growBig is not reset here, so the enlarge gear set in setAccessory stays in effect.
        shrink = false;
        direction = Vector3.zero;
        accelerate = false;
        accelerate2 = false;
        healthDeath = false;
        fallDeath = false;
        turnOffPlayer = false;

        // The run starts at startspeed with an empty slider. The cap stays at maxspeed2 until the
        // first Accelerate tick recomputes it.
        speed = startspeed;
        speedSlider.value = 0;
        maxspeed3 = maxspeed2;

        animator = GetComponentInChildren<Animator>();
        audio = GetComponent<AudioSource>();

        // Loads the audio data of the two pickup clips up front.
        coin_pickup.LoadAudioData();
        GemSound.LoadAudioData();



        // The counter and its text pass through several values and end at 0.
        goldCoinCount = 12;
        goldCoinInGameText.text = goldCoinCount.ToString() + "";
        goldCoinCount = 34;
        goldCoinInGameText.text = goldCoinCount.ToString() + "";
        goldCoinCount = 56;
        goldCoinInGameText.text = goldCoinCount.ToString() + "";
        goldCoinCount = 78;
        goldCoinInGameText.text = goldCoinCount.ToString() + "";
        goldCoinCount = 9;
        goldCoinInGameText.text = goldCoinCount.ToString() + "";

        goldCoinCount = 0;
        goldCoinInGameText.text = goldCoinCount.ToString() + "";

        // The score and its text likewise end at 0.
        score = 1234;
        scoreInGameText.text = score.ToString() + "";
        score = 5678;
        scoreInGameText.text = score.ToString() + "";
        score = 90;
        scoreInGameText.text = score.ToString() + "";
        score = 0;
        scoreInGameText.text = score.ToString() + "";

        // All ten dialogs are switched on and then off again, so each starts the run hidden.
        // Indexes 0 to 9 must exist.
        Dialog[0].SetActive(true);
        Dialog[1].SetActive(true);
        Dialog[2].SetActive(true);
        Dialog[3].SetActive(true);
        Dialog[4].SetActive(true);
        Dialog[5].SetActive(true);
        Dialog[6].SetActive(true);
        Dialog[7].SetActive(true);
        Dialog[8].SetActive(true);
        Dialog[9].SetActive(true);

        Dialog[0].SetActive(false);
        Dialog[1].SetActive(false);
        Dialog[2].SetActive(false);
        Dialog[3].SetActive(false);
        Dialog[4].SetActive(false);
        Dialog[5].SetActive(false);
        Dialog[6].SetActive(false);
        Dialog[7].SetActive(false);
        Dialog[8].SetActive(false);
        Dialog[9].SetActive(false);

        // Random.Range with int bounds excludes the maximum, so this yields 4, 5 or 6. For
        // example, a roll of 2 picks Dialog[6] for game over.
        DialogSelect = Random.Range(0, 3) + 4;

        // Forces a full garbage collection at the end of setup.
        System.GC.Collect();
    }


void Start()
    {
        // Collects again once Awake has run, before the first frame.
        System.GC.Collect();


    }

    // Update is called once per frame
    void Update()
    {
        // Both statics get the same smoothed step, so all timers and movement use one value per
        // frame.
        GlobalSmoothDeltaTime = Time.smoothDeltaTime;
        GlobalDeltaTime = GlobalSmoothDeltaTime;

        // Copies isPlaying into the level controller every frame.
        GameplayControllerLanvodex.instance.hasLevelBegan = isPlaying;


        // A negative score while playing starts the fall animation. The die block further down
        // clears isPlaying in this same frame, so the animation starts only once.
        if (score < 0)
        {
            if (isPlaying == true)
            {
                normalDeath = true;
                StartCoroutine(normalDeathAnim());
            }
        }

        

        // Zero health above the floor starts the zombie sequence unless a normal death is already
        // running. healthDeath is set 0.4 s into that coroutine and blocks this check from then
        // on.
        if (health <= 0)
        {
            if (MyTransform.position.y > playerMinYPosition)
            {
                if (!normalDeath)
                {
                    if(!healthDeath)
                    StartCoroutine(transformIntoZambie());
                }
    
            }
        }


        if (isPlaying == true)
        {
            // A fall below playerMinYPosition ends the run at once. Health and speed drop to 0,
            // isPlaying clears, and the camera is unparented so it no longer moves with this
            // transform.
            if (MyTransform.position.y < playerMinYPosition)
            {
                fallDeath = true;

                health = 0;
                healthSlider.value = health;
                speed = 0;
                speedSlider.value = speed;
                isDead = true;
                isPlaying = false;
                gameOver();

                PlayGameOverSound();
                Camera.main.transform.parent = null;
            }
        }

        //*Die and lose*//
        if (isPlaying == true)
        {
            // This check comes after the fall test, so a fall death has already cleared isPlaying
            // and this block is skipped.
            if (health <= 0  || score < 0 )
            {
                if (health <= 0)
                {
                    // Only a health death raises becomeZombie. A negative score ends the run
                    // without it.
                    GameplayControllerLanvodex.instance.becomeZombie = true;
                }

                health = 0;
                healthSlider.value = health;
                speed = 0;
                speedSlider.value = speed;
                isDead = true;
                isPlaying = false;
                gameOver();

                PlayGameOverSound();
                Camera.main.transform.parent = null;
            }
        }


        //Start gameplay
        if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began))
        {
            // A tap starts play only when the player is alive, LoadingScreen reports that the
            // level has begun and time is at normal scale, so a paused game ignores it.
            if (isPlaying == false)
          
            {
                if (isDead == false)
                {
                    if (LoadingScreen.instance.levelHasBegan == true)
                    {
                        if (Time.timeScale == 1)
                        {
                            isPlaying = true;
                        }

                    }
                }
            }

            // Checks the same tap again, so the tap that starts play also sets the direction.
            // Direction begins at zero, which is not forward, so it becomes forward. Each later
            // tap flips it between forward and left.
            if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began))
            {

                if (isPlaying == true)
                {

                    if (direction == Vector3.forward)
                    {
                        direction = Vector3.left;
                    }
                    else
                    {
                        direction = Vector3.forward;
                    }


                }
            }
        }


           


        if (isPlaying == true && startedCountingScore == false)
        {
            StartCoroutine(CountScore());
            startedCountingScore = true;
        }



        if (isPlaying == true)
        {
            // During a dash or nitro the run animation plays at speed 1.2, otherwise at 0.95.
            if (accelerate2 == true || haveNitro == true)
            {
                animator.SetFloat("Speed_f", 1.0f);
                animator.speed = 1.2f;
                animator.Play("Running");
            }
            else
            {
                animator.SetFloat("Speed_f", 0.9f);
                animator.speed = 0.95f;
                animator.Play("Running");
            }

        }


     
        

        //* Big speed*//
        timer3 += GlobalDeltaTime;
        // timer3 keeps counting in every state, and the pickup resets it. The dash ends once it
        // reaches timeAccelerate. Clearing showAcelParticle stops the particle loop on its next
        // check.
        if (isPlaying == true && timer3 >= timeAccelerate && Time.timeScale != 0.0f && accelerate2 == true)
        {
            accelerate2 = false;
            showAcelParticle = false;
        }

        //* Shield*//
        timer4 += GlobalDeltaTime;
        // Only a Shield2 pickup sets gotShield, so only that kind of shield expires here after
        // ShieldTime.
        if (isPlaying == true && timer4 >= ShieldTime && Time.timeScale != 0.0f && gotShield == true)
        {
            gotShield = false;
            haveShield = false;
            Shield.SetActive(false);
        }



        //*Accelerate after time period
        timer += GlobalDeltaTime;
        // Calls Accelerate once per timeBetweenAccel while alive and playing. Accelerate resets
        // timer itself.
        if (isPlaying == true && timer >= timeBetweenAccel && Time.timeScale != 0.0f && health > 0)
        {
            Accelerate();

        }

        // A hit shows flashColour for this frame. Each later frame lerps the image toward clear by
        // flashSpeed times the step.
        if (obstacleHit == true)
        {
            // Decelerate only clears obstacleHit. Speed is left to Accelerate.
            Decelerate();
            damageImage.color = flashColour;
        }
        else
        {
            damageImage.color = Color.Lerp(damageImage.color, Color.clear, flashSpeed * GlobalDeltaTime);
        }

        // Distance this frame is speed times the smoothed step. With speed 12 and a step of 0.02
        // s, the player moves 0.24 units along direction.
        float multi = speed * GlobalSmoothDeltaTime;


        // Translate works in local space by default. While direction is still zero before the
        // first tap, nothing moves.
        MyTransform.Translate(direction * multi);


        timer2 += GlobalDeltaTime;
        // When an enlarge effect that did not come from gear runs out, the scale drops by 0.6 and
        // a shrink phase starts. From scale 1, a Posion gives 1.4, this step gives 0.8, and the
        // shrink end below returns it to 1.0.
        if (isPlaying == true && timer2 >= timeBig && Time.timeScale != 0.0f && growBig == true && haveEnlargePosion == false)
        {
            MyTransform.localScale -= new Vector3(0.6f, 0.6f, 0.6f);
            growBig = false;
            shrink = true;
            timer2 = 0;

            // The shrink message shows only when none of Dialog 1, 2, 3, 7 or 9 is up.
            if (Dialog[1].activeSelf == false && Dialog[2].activeSelf == false && Dialog[3].activeSelf == false && Dialog[7].activeSelf == false && Dialog[9].activeSelf == false)
            {
                Dialog[8].SetActive(true);

            }

        }
        else if (isPlaying == true && timer2 >= timeBig && Time.timeScale != 0.0f && shrink == true)
        {
            // A shrink phase ends timeBig seconds after it began and adds back 0.2. This also
            // undoes the 0.2 taken by a ShrinkPosion.
            MyTransform.localScale += new Vector3(0.2f, 0.2f, 0.2f);
            shrink = false;

        }




        if (isPlaying == true)
        {
            // The nitro particle loop starts once per run, because nothing here clears
            // showNitroParticle.
            if(haveNitro == true)
            {
                if (showNitroParticle == false)
                {

                    StartCoroutine(showAcelerationParticle2());
                    showNitroParticle = true;
                }
            }
        }


     
    }


    /// <summary>
    /// Called from Update on each acceleration tick. Nitro sets speed straight from NitroSpeed by
    /// score band, the normal state ramps speed toward a score-dependent cap, and a dash pins speed
    /// at the cap plus twice dashSpeed. Each branch also sets the slider.
    /// </summary>
    void Accelerate()
    {
        // Resets the tick timer first, so every branch waits a full interval before the next call.
        timer = 0;

        if(haveNitro == true)
        {
            // After the first band, each band adds 0.5 to speed and 0.5 to the slider. For
            // example, a score of 450 gives NitroSpeed + 1.2, which is 24.2 by default. A score of
            // exactly 150 matches no band and leaves speed as it was.
            if (score < 150)
            {
                speed = NitroSpeed;
                speedSlider.value = 14;
            }
            else if (score > 150 && score < 300)
            {
                speed = NitroSpeed + 0.2f;

                // Each band shows Dialog[1] once per run through its own ShowDialog flag.
                if (ShowDialog == false)
                {
                    Dialog[1].SetActive(true);
                    ShowDialog = true;
                }

                speedSlider.value = 14.5f;
            }
            else if (score >= 300 && score < 400)
            {
                speed = NitroSpeed + 0.7f;

                if (ShowDialog2 == false)
                {
                    Dialog[1].SetActive(true);
                    ShowDialog2 = true;
                }

                speedSlider.value = 15f;
            }
            else if (score >= 400 && score < 500)
            {
                speed = NitroSpeed + 1.2f;

                if (ShowDialog3 == false)
                {
                    Dialog[1].SetActive(true);
                    ShowDialog3 = true;
                }

                speedSlider.value = 15.5f;
            }
            else if (score >= 500 && score < 600)
            {
                speed = NitroSpeed + 1.7f;

                if (ShowDialog4 == false)
                {
                    Dialog[1].SetActive(true);
                    ShowDialog4 = true;
                }

                speedSlider.value = 16f;
            }
            else if (score >= 600 && score < 700)
            {
                speed = NitroSpeed + 2.2f;
                if (ShowDialog5 == false)
                {
                    Dialog[1].SetActive(true);
                    ShowDialog5 = true;
                }

                speedSlider.value = 16.5f;
            }
            else if (score >= 700 && score < 800)
            {
                speed = NitroSpeed + 2.7f;

                if (ShowDialog6 == false)
                {
                    Dialog[1].SetActive(true);
                    ShowDialog6 = true;
                }

                speedSlider.value = 17f;
            }
            else if (score >= 800 && score < 900)
            {
                speed = NitroSpeed + 3.2f;

                if (ShowDialog7 == false)
                {
                    Dialog[1].SetActive(true);
                    ShowDialog7 = true;
                }

                speedSlider.value = 17.5f;
            }
            else if (score >= 900)
            {
                speed = NitroSpeed + 3.7f;

                if (ShowDialog8 == false)
                {
                    Dialog[1].SetActive(true);
                    ShowDialog8 = true;
                }

                speedSlider.value = 18f;
            }
        }
        else if (accelerate == false && accelerate2 == false)
        {

            // The cap rises with score. With the default maxspeed2 of 14 it stays 14 up to 150,
            // then adds 0.5, 1, 1.5 for 400 to 599, and so on up to 3.5 from 900. A score of 650
            // gives 14 + 2 = 16.
            if (score > 150 && score < 300)
            {
                maxspeed3 = maxspeed2 + 0.5f;
            }
            else if (score >= 300 && score < 400)
            {
                maxspeed3 = maxspeed2 + 1f;
            }
            else if (score >= 400 && score < 600)
            {
                maxspeed3 = maxspeed2 + 1.5f;
            }
            else if (score >= 600 && score < 700)
            {
                maxspeed3 = maxspeed2 + 2f;
            }
            else if (score >= 700 && score < 800)
            {
                maxspeed3 = maxspeed2 + 2.5f;
            }
            else if (score >= 800 && score < 900)
            {
                maxspeed3 = maxspeed2 + 3f;
            }
            else if (score >= 900)
            {
                maxspeed3 = maxspeed2 + 3.5f;
            }
            else
            {
                maxspeed3 = maxspeed2;
            }


            // Past 15 points speed climbs faster: anything at or below startspeed jumps to
            // startspeed + 4, otherwise speed rises 1.5 per tick. With defaults, 8 becomes 12,
            // then 13.5, then 15, and the next tick clamps it to the cap of 14. Speed can sit one
            // step above the cap until that next tick.
            if (score > 15)
            {
      
                if (speed >= maxspeed3)
                {
                    speed = maxspeed3;
                }
                else if (speed <= startspeed)
                {
                    //jump start

                    speed = startspeed;
                    speed = speed + 4;


                }
                else
                {
                    speed = speed + 1.5f;
                }

            }
            else 
            {

                // Up to 15 points, speed climbs by 1 per tick until it meets the cap.
                if (speed >= maxspeed3)
                {
                    speed = maxspeed3;
                }
                else
                {
                    speed++;

                }


            }

            // The slider follows speed only up to 9. Any higher speed in this branch reads 9.
            if (speed < 9)
            {
                speedSlider.value = speed;
            }
            else
            {
                speedSlider.value = 9;
            }
        }
        else if (accelerate2 == true)
        {
            // Dash speed is the last cap from a normal tick plus twice dashSpeed, 14 + 6 = 20 by
            // default. maxspeed3 is not recomputed in this branch.
            speed = maxspeed3 + dashSpeed * 2;

            // The band message is held back while any of Dialog 2, 7, 8 or 9 is showing. Its flag
            // stays false, so the message can still appear later in the same band.
            if (score > 150 && score < 300)
            {
                if (ShowDialog == false && Dialog[2].activeSelf == false && Dialog[7].activeSelf == false && Dialog[8].activeSelf == false && Dialog[9].activeSelf == false)
                {
                    Dialog[1].SetActive(true);
                    ShowDialog = true;
                }
                speedSlider.value = 12;
            }
            else if (score >= 300 && score < 400)
            {
                if (ShowDialog2 == false && Dialog[2].activeSelf == false && Dialog[7].activeSelf == false && Dialog[8].activeSelf == false && Dialog[9].activeSelf == false)
                {
                    Dialog[1].SetActive(true);
                    ShowDialog2 = true;
                }
                speedSlider.value = 13;
            }
            else if (score >= 400 && score < 500)
            {
                if (ShowDialog3 == false && Dialog[2].activeSelf == false && Dialog[7].activeSelf == false && Dialog[8].activeSelf == false && Dialog[9].activeSelf == false)
                {
                    Dialog[1].SetActive(true);
                    ShowDialog3 = true;
                }
                speedSlider.value = 14;
            }
            else if (score >= 500 && score < 600)
            {
                if (ShowDialog4 == false && Dialog[2].activeSelf == false && Dialog[7].activeSelf == false && Dialog[8].activeSelf == false && Dialog[9].activeSelf == false)
                {
                    Dialog[1].SetActive(true);
                    ShowDialog4 = true;
                }
                speedSlider.value = 15;
            }
            else if (score >= 600 && score < 700)
            {
                if (ShowDialog5 == false && Dialog[2].activeSelf == false && Dialog[7].activeSelf == false && Dialog[8].activeSelf == false && Dialog[9].activeSelf == false)
                {
                    Dialog[1].SetActive(true);
                    ShowDialog5 = true;
                }
                speedSlider.value = 16;
            }
            else if (score >= 700 && score < 800)
            {
                if (ShowDialog6 == false && Dialog[2].activeSelf == false && Dialog[7].activeSelf == false && Dialog[8].activeSelf == false && Dialog[9].activeSelf == false)
                {
                    Dialog[1].SetActive(true);
                    ShowDialog6 = true;
                }
                speedSlider.value = 17;
            }
            else if (score >= 800)
            {
                if (ShowDialog7 == false && Dialog[2].activeSelf == false && Dialog[7].activeSelf == false && Dialog[8].activeSelf == false && Dialog[9].activeSelf == false)
                {
                    Dialog[1].SetActive(true);
                    ShowDialog7 = true;
                }
                speedSlider.value = 18;
            }
            else
            {
                // Scores up to 150 show 11 on the slider.
                speedSlider.value = 11;

            }

        }



    }



    /// <summary>
    /// Only clears the hit flag. Update calls it in the frame a hit is seen.
    /// </summary>
    void Decelerate()
    {
        obstacleHit = false;
    }

    /// <summary>
    /// Adds 5 points at once, then every 1.5 s adds 8 during a dash or nitro and 5 otherwise. The
    /// loop checks isPlaying before each wait, so after game over one last wait passes, the add is
    /// skipped because isDead is set, and the loop ends.
    /// </summary>
    IEnumerator CountScore()
    {

        score += 5;
        scoreInGameText.text = score.ToString();


        while (isPlaying == true)
        {


            yield return ScoreCountInterval;

            if (isDead == false)
            {
                if (accelerate2 == true || haveNitro == true)
                {
                    score += 8;

                }
                else
                {
                    score += 5;

                }

                scoreInGameText.text = score.ToString();




            }
        }

    }

    /// <summary>
    /// Handles particle hits from objects tagged Fireball. Without a shield, the fireball is
    /// hidden, smoke and coin effects spawn 3 units above the player, one coin is lost with a floor
    /// of 0, and health drops by 5. It does not check isPlaying.
    /// </summary>
    void OnParticleCollision(GameObject other)
    {

        if (other.gameObject.CompareTag("Fireball"))
        {

            if (haveShield == false)
            {
                other.gameObject.SetActive(false);


                Vector3 spawnpos = new Vector3(0, 3, 0);

                GameObject PooledObject;
                PooledObject = BlackSmokePoolerScript.current.GetPooledObject();

                // An empty pool skips only its effect; the coin loss and health loss still follow.
                if (PooledObject != null)
                {
                    PooledObject.transform.position = this.MyTransform.position + spawnpos;
                    PooledObject.transform.rotation = this.MyTransform.rotation;

                    PooledObject.SetActive(true);
                }


                GameObject PooledObject1;
                PooledObject1 = CoinPoolerScript1.current.GetPooledObject();

                if (PooledObject1 != null)
                {
                    PooledObject1.transform.position = this.MyTransform.position + spawnpos;
                    PooledObject1.transform.rotation = this.MyTransform.rotation;

                    PooledObject1.SetActive(true);
                }


                if (GameController.instance.isSoundEffectOn == true)
                {
                    GameObject soundfx;
                    soundfx = PlayerHurtSoundPoolerScript.current.GetPooledObject();

                    if (soundfx != null)
                    {
                        soundfx.transform.position = this.MyTransform.position;
                        soundfx.transform.rotation = this.MyTransform.rotation;
                        soundfx.SetActive(true);
                    }
                }

                // Decrement, then floor at 0: with 0 coins the count becomes -1 and is set back to
                // 0.
                goldCoinCount--;
                if (goldCoinCount > 0)
                {
                    goldCoinInGameText.text = goldCoinCount.ToString() + "";
                }
                else
                {
                    goldCoinCount = 0;
                    goldCoinInGameText.text = goldCoinCount.ToString() + "";
                }

                // Health can go below 0 here. Update treats any value at or below 0 as dead.
                health = health - 5;

                healthSlider.value = health;

                //* Print out message Hurt*//


                if (Dialog[1].activeSelf == false && Dialog[2].activeSelf == false && Dialog[7].activeSelf == false && Dialog[8].activeSelf == false && Dialog[9].activeSelf == false)
                {
                    // The hurt message appears only if none of Dialog 1, 2, 7, 8 or 9 is up.
                    Dialog[3].SetActive(true);
                }

            }
            else
            {
                // A shield absorbs the fireball with no other effect.
                other.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Dispatches on the other collider's tag. Pickups give coins, gems, size, a shield or a dash.
    /// Hazards cost health unless a shield or the enlarged state blocks them. All tag branches
    /// below run only while isPlaying.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {

        // Coins and gems are hidden on touch even before play starts, so touching one then removes
        // it without any reward.
        if (other.gameObject.CompareTag("Coin") || other.gameObject.CompareTag("PickUpRed") || other.gameObject.CompareTag("PickUpBlue") || other.gameObject.CompareTag("PickUpGreen"))
        {
            other.gameObject.SetActive(false);
        }


        if (isPlaying == true)
        {
            // Each gem colour spawns its own effect from its pooler, plays the shared gem sound
            // when sound is on, and counts toward a coin through GemToGold.
            if (other.gameObject.CompareTag("PickUpRed"))
            {

                other.gameObject.SetActive(false);

                GameObject PooledObject;
                PooledObject = GemRedPoolerScript.current.GetPooledObject();

                if (PooledObject != null)
                {
                    PooledObject.transform.position = this.MyTransform.position;
                    PooledObject.transform.rotation = this.MyTransform.rotation;

                    PooledObject.SetActive(true);
                }


                if (GameController.instance.isSoundEffectOn == true)
                {
                    GameObject PooledObject2;
                    PooledObject2 = GemSoundPoolerScript.current.GetPooledObject();

                    if (PooledObject2 != null)
                    {
                        PooledObject2.transform.position = this.MyTransform.position;
                        PooledObject2.transform.rotation = this.MyTransform.rotation;
                        PooledObject2.SetActive(true);
                    }
                }

                GemToGold();


            }
            else if (other.gameObject.CompareTag("PickUpBlue"))
            {

                other.gameObject.SetActive(false);

                GameObject PooledObject;
                PooledObject = GemPoolerScript.current.GetPooledObject();

                if (PooledObject != null)
                {
                    PooledObject.transform.position = this.MyTransform.position;
                    PooledObject.transform.rotation = this.MyTransform.rotation;

                    PooledObject.SetActive(true);
                }

                if (GameController.instance.isSoundEffectOn == true)
                {
                    GameObject PooledObject2;
                    PooledObject2 = GemSoundPoolerScript.current.GetPooledObject();

                    if (PooledObject2 != null)
                    {
                        PooledObject2.transform.position = this.MyTransform.position;
                        PooledObject2.transform.rotation = this.MyTransform.rotation;
                        PooledObject2.SetActive(true);
                    }
                }

                GemToGold();
            }
            else if (other.gameObject.CompareTag("PickUpGreen"))
            {

                other.gameObject.SetActive(false);

                GameObject PooledObject;
                PooledObject = GemGreenPoolerScript.current.GetPooledObject();

                if (PooledObject != null)
                {
                    PooledObject.transform.position = this.MyTransform.position;
                    PooledObject.transform.rotation = this.MyTransform.rotation;

                    PooledObject.SetActive(true);
                }


                if (GameController.instance.isSoundEffectOn == true)
                {
                    GameObject PooledObject2;
                    PooledObject2 = GemSoundPoolerScript.current.GetPooledObject();

                    if (PooledObject2 != null)
                    {
                        PooledObject2.transform.position = this.MyTransform.position;
                        PooledObject2.transform.rotation = this.MyTransform.rotation;
                        PooledObject2.SetActive(true);
                    }
                }

                GemToGold();

            }
            else if (other.gameObject.CompareTag("Coin"))
            {

                other.gameObject.SetActive(false);

                GameObject PooledObject;
                PooledObject = CoinPoolerScript.current.GetPooledObject();

                if (PooledObject != null)
                {
                    PooledObject.transform.position = this.MyTransform.position;
                    PooledObject.transform.rotation = this.MyTransform.rotation;

                    PooledObject.SetActive(true);
                }

                if (GameController.instance.isSoundEffectOn == true)
                {
                    GameObject PooledObject2;
                    PooledObject2 = CoinSoundPoolerScript.current.GetPooledObject();

                    if (PooledObject2 != null)
                    {
                        PooledObject2.transform.position = this.MyTransform.position;
                        PooledObject2.transform.rotation = this.MyTransform.rotation;
                        PooledObject2.SetActive(true);
                    }
                }

                // Each coin adds 1 to the run's count.
                goldCoinCount++;
                goldCoinInGameText.text = goldCoinCount.ToString() + "";

            }
            else if (other.gameObject.CompareTag("GoldPot"))
            {

                other.gameObject.SetActive(false);

                GameObject PooledObject;
                PooledObject = CoinPoolerScript.current.GetPooledObject();

                if (PooledObject != null)
                {
                    PooledObject.transform.position = this.MyTransform.position;
                    PooledObject.transform.rotation = this.MyTransform.rotation;

                    PooledObject.SetActive(true);
                }



                if (GameController.instance.isSoundEffectOn == true)
                {
                    GameObject PooledObject2;
                    PooledObject2 = GoldpotSoundPoolerScript.current.GetPooledObject();

                    if (PooledObject2 != null)
                    {
                        PooledObject2.transform.position = this.MyTransform.position;
                        PooledObject2.transform.rotation = this.MyTransform.rotation;
                        PooledObject2.SetActive(true);
                    }
                }

                // A gold pot adds 3 coins and reuses the coin effect.
                goldCoinCount = goldCoinCount + 3;
                goldCoinInGameText.text = goldCoinCount.ToString() + "";
            }
            else if (other.gameObject.CompareTag("Enemy"))
            {


                // While enlarged, touching an enemy removes it with a laser effect. If the laser
                // pool is empty, the method returns before the hurt sound plays.
                if (growBig == true)
                {


                    other.gameObject.SetActive(false);

                    GameObject PooledObject;
                    PooledObject = LaserPoolerScript.current.GetPooledObject();

                    if (PooledObject == null) return;

                    PooledObject.transform.position = this.MyTransform.position;
                    PooledObject.transform.rotation = this.MyTransform.rotation;

                    PooledObject.SetActive(true);

                    if (GameController.instance.isSoundEffectOn == true)
                    {
                        ZombieHurtSound();
                    }

                }
                else
                {
                    // Without a shield, an enemy touch only shows the hurt message in this branch.
                    // Health does not change here.
                    if (haveShield == false)
                    {

                        if (Dialog[1].activeSelf == false && Dialog[2].activeSelf == false && Dialog[7].activeSelf == false && Dialog[8].activeSelf == false && Dialog[9].activeSelf == false)
                        {
                            Dialog[3].SetActive(true);
                        }
                    }

                }
            }
            else if (other.gameObject.CompareTag("Spike"))
            {

                // Unprotected, a spike costs 2 health and raises obstacleHit for the flash. With a
                // shield or while enlarged, the spike is removed with a laser effect instead.
                if (haveShield == false && growBig == false)
                {

                    if (GameController.instance.isSoundEffectOn == true)
                    {
                        GameObject soundfx;
                        soundfx = PlayerHurtSoundPoolerScript.current.GetPooledObject();

                        if (soundfx != null)
                        {
                            soundfx.transform.position = this.MyTransform.position;
                            soundfx.transform.rotation = this.MyTransform.rotation;
                            soundfx.SetActive(true);
                        }
                    }
                    obstacleHit = true;
                    health = health - 2;

                    healthSlider.value = health;

                }
                else
                {
                    other.gameObject.SetActive(false);

                    GameObject PooledObject;
                    PooledObject = LaserPoolerScript.current.GetPooledObject();

                    if (PooledObject == null) return;

                    PooledObject.transform.position = this.MyTransform.position;
                    PooledObject.transform.rotation = this.MyTransform.rotation;

                    PooledObject.SetActive(true);
                }
            }
            else if (other.gameObject.CompareTag("Fire"))
            {
                // Fire costs 2 health and always shows the hurt message, without the other-dialog
                // checks used elsewhere. The fire object stays active, and a shield or the
                // enlarged state leaves it untouched.
                if (haveShield == false && growBig == false)
                {

                    if (GameController.instance.isSoundEffectOn == true)
                    {
                        GameObject soundfx;
                        soundfx = PlayerHurtSoundPoolerScript.current.GetPooledObject();

                        if (soundfx != null)
                        {
                            soundfx.transform.position = this.MyTransform.position;
                            soundfx.transform.rotation = this.MyTransform.rotation;
                            soundfx.SetActive(true);
                        }
                    }

                    //* Print out message Hurt*//

                    Dialog[3].SetActive(true);

                    health = health - 2;
                    healthSlider.value = health;

                }
            }
            else if (other.gameObject.CompareTag("Bomb"))
            {
                // A bomb is removed either way with an explosion effect. Unprotected, it also
                // costs 5 health and raises obstacleHit.
                if (haveShield == false && growBig == false)
                {

                    other.gameObject.SetActive(false);

                    GameObject PooledObject;
                    PooledObject = ExplodePoolerScript.current.GetPooledObject();

                    if (PooledObject != null)
                    {
                        PooledObject.transform.position = this.MyTransform.position;
                        PooledObject.transform.rotation = this.MyTransform.rotation;

                        PooledObject.SetActive(true);
                    }

                    if (GameController.instance.isSoundEffectOn == true)
                    {
                        GameObject soundfx;
                        soundfx = ExplosionSoundPoolerScript.current.GetPooledObject();

                        if (soundfx != null)
                        {
                            soundfx.transform.position = this.MyTransform.position;
                            soundfx.transform.rotation = this.MyTransform.rotation;
                            soundfx.SetActive(true);
                        }

                        GameObject soundfx1;
                        soundfx1 = PlayerHurtSoundPoolerScript.current.GetPooledObject();

                        if (soundfx1 != null)
                        {
                            soundfx1.transform.position = this.MyTransform.position;
                            soundfx1.transform.rotation = this.MyTransform.rotation;
                            soundfx1.SetActive(true);
                        }
                    }

                    obstacleHit = true;
                    health = health - 5;

                    healthSlider.value = health;

                }
                else
                {
                    other.gameObject.SetActive(false);

                    GameObject PooledObject;
                    PooledObject = ExplodePoolerScript.current.GetPooledObject();

                    if (PooledObject == null) return;

                    PooledObject.transform.position = this.MyTransform.position;
                    PooledObject.transform.rotation = this.MyTransform.rotation;

                    PooledObject.SetActive(true);
                }
            }
            else if (other.gameObject.CompareTag("Shield2"))
            {

                // Picked up only with no shield of either kind. timer4 restarts, so the shield
                // lasts ShieldTime seconds from this point. Its power-up sound is activated
                // without being moved to the player.
                if (gotShield == false && haveShield == false)
                {
                    other.gameObject.SetActive(false);

                    if (GameController.instance.isSoundEffectOn == true)
                    {
                        GameObject soundfx;
                        soundfx = PowerUpSoundPoolerScript.current.GetPooledObject();

                        if (soundfx != null)
                        {
                            soundfx.SetActive(true);
                        }
                    }
                    timer4 = 0;
                    gotShield = true;
                    haveShield = true;
                    Shield.SetActive(true);
                }

            }
            else if (other.gameObject.CompareTag("Coconut"))
            {

                // Unprotected, a coconut costs 3 health without the flash. With protection it is
                // left in place.
                if (haveShield == false && growBig == false)
                {


                    other.gameObject.SetActive(false);

                    if (GameController.instance.isSoundEffectOn == true)
                    {
                        GameObject soundfx;
                        soundfx = PlayerHurtSoundPoolerScript.current.GetPooledObject();

                        if (soundfx != null)
                        {
                            soundfx.transform.position = this.MyTransform.position;
                            soundfx.transform.rotation = this.MyTransform.rotation;
                            soundfx.SetActive(true);
                        }
                    }

                    health = health - 3;
                    healthSlider.value = health;
                }


            }
            else if (other.gameObject.CompareTag("Posion"))
            {

                // A Posion works only when no size effect is running. It adds 0.4 to the scale and
                // restarts timer2 for an enlarged phase timeBig seconds long.
                if (growBig == false && shrink == false)
                {

                    other.gameObject.SetActive(false);

                    GameObject PooledObject;
                    PooledObject = GemPoolerScript.current.GetPooledObject();

                    if (PooledObject != null)
                    {
                        PooledObject.transform.position = this.MyTransform.position;
                        PooledObject.transform.rotation = this.MyTransform.rotation;

                        PooledObject.SetActive(true);
                    }


                    if (GameController.instance.isSoundEffectOn == true)
                    {
                        GameObject soundfx;
                        soundfx = DrinkSoundPoolerScript.current.GetPooledObject();

                        if (soundfx != null)
                        {
                            soundfx.transform.position = this.MyTransform.position;
                            soundfx.transform.rotation = this.MyTransform.rotation;
                            soundfx.SetActive(true);
                        }
                    }

                    timer2 = 0;

                    MyTransform.localScale += new Vector3(0.4f, 0.4f, 0.4f);
                    growBig = true;

                    //* Print out message WaterDrinking*//

                    if (Dialog[1].activeSelf == false && Dialog[2].activeSelf == false && Dialog[3].activeSelf == false && Dialog[7].activeSelf == false && Dialog[8].activeSelf == false)
                    {
                        // The drink message shows only when Dialog 1, 2, 3, 7 and 8 are all
                        // hidden.
                        Dialog[9].SetActive(true);

                    }

                }
            }
            else if (other.gameObject.CompareTag("ShrinkPosion"))
            {
                // Blocked during any size effect and while the ShrinkPosion gear is on. It takes
                // 0.2 off the scale and starts a shrink phase that Update reverses after timeBig
                // seconds.
                if (growBig == false && shrink == false && haveShrinkPosion == false)
                {
                    other.gameObject.SetActive(false);

                    GameObject PooledObject;
                    PooledObject = GemGreenPoolerScript.current.GetPooledObject();

                    if (PooledObject != null)
                    {
                        PooledObject.transform.position = this.MyTransform.position;
                        PooledObject.transform.rotation = this.MyTransform.rotation;

                        PooledObject.SetActive(true);
                    }



                    if (GameController.instance.isSoundEffectOn == true)
                    {
                        GameObject soundfx;
                        soundfx = DrinkSoundPoolerScript.current.GetPooledObject();

                        if (soundfx != null)
                        {
                            soundfx.transform.position = this.MyTransform.position;
                            soundfx.transform.rotation = this.MyTransform.rotation;
                            soundfx.SetActive(true);
                        }
                    }

                    if (Dialog[1].activeSelf == false && Dialog[2].activeSelf == false && Dialog[3].activeSelf == false && Dialog[7].activeSelf == false && Dialog[9].activeSelf == false)
                    {
                        Dialog[8].SetActive(true);
                    }

                    timer2 = 0;

                    MyTransform.localScale -= new Vector3(0.2f, 0.2f, 0.2f);

                    shrink = true;
                }
            }
            else if (other.gameObject.CompareTag("Accelerator2"))
            {

                // Ignored while nitro gear is on or a dash is already running. Otherwise timer3
                // restarts, the particle loop starts, and accelerate2 makes the next Accelerate
                // tick apply dash speed.
                if (haveNitro == false)
                {
                    if (accelerate2 == false)
                    {

                        other.gameObject.SetActive(false);

                        if (GameController.instance.isSoundEffectOn == true)
                        {
                            GameObject soundfx;
                            soundfx = PowerUpSoundPoolerScript.current.GetPooledObject();

                            if (soundfx != null)
                            {
                                soundfx.transform.position = this.MyTransform.position;
                                soundfx.transform.rotation = this.MyTransform.rotation;
                                soundfx.SetActive(true);
                            }
                        }

                        // Yields 0, 1 or 2, choosing Dialog 2, 7 or 9. No message shows while
                        // Dialog 1, 3 or 8 is up.
                        int randomDialog = Random.Range(0, 3);

                        if (Dialog[1].activeSelf == false && Dialog[3].activeSelf == false && Dialog[8].activeSelf == false)
                        {
                            if (randomDialog == 0)
                            {
                                Dialog[2].SetActive(true);
                            }
                            else if (randomDialog == 1)
                            {
                                Dialog[7].SetActive(true);
                            }
                            else if (randomDialog == 2)
                            {
                                Dialog[9].SetActive(true);
                            }
                        }

                        timer3 = 0;

                        showAcelParticle = true;
                        StartCoroutine(showAcelerationParticle());

                        accelerate2 = true;
                    }
                }

            }
            else if (other.gameObject.CompareTag("MediPack"))
            {
                // From 95 up to just below 100, the pack tops health up to 100. Below 95 it adds
                // 10, so 90 becomes 100 and 50 becomes 60. At 100 or more the pack is left in
                // place.
                if (health >= 95 && health < 100)
                {

                    other.gameObject.SetActive(false);

                    if (GameController.instance.isSoundEffectOn == true)
                    {
                        GameObject soundfx;
                        soundfx = MediPackSoundPoolerScript.current.GetPooledObject();

                        if (soundfx != null)
                        {
                            soundfx.transform.position = this.MyTransform.position;
                            soundfx.transform.rotation = this.MyTransform.rotation;
                            soundfx.SetActive(true);
                        }
                    }

                    health = 100;

                    healthSlider.value = health;

                }
                else if (health < 95)
                {

                    other.gameObject.SetActive(false);

                    if (GameController.instance.isSoundEffectOn == true)
                    {
                        GameObject soundfx;
                        soundfx = MediPackSoundPoolerScript.current.GetPooledObject();

                        if (soundfx != null)
                        {
                            soundfx.transform.position = this.MyTransform.position;
                            soundfx.transform.rotation = this.MyTransform.rotation;
                            soundfx.SetActive(true);
                        }
                    }

                    health = health + 10;

                    healthSlider.value = health;
                }

            }
        }
    }

    /// <summary>
    /// Spawns one supercharge effect every shortWait seconds until the dash ends or play stops. The
    /// condition is checked before each wait, so one spawn can still follow the end.
    /// </summary>
    IEnumerator showAcelerationParticle()
    {
        while (showAcelParticle == true && isPlaying == true)
        {
            yield return shortWait;


            SpawnAcelParticle();
        }
    }
    /// <summary>
    /// The same loop for nitro, timed by shortWait2. It ends only when haveNitro or isPlaying
    /// clears.
    /// </summary>
    IEnumerator showAcelerationParticle2()
    {
        while (haveNitro == true && isPlaying == true)
        {
            yield return shortWait2;


            SpawnAcelParticle();
        }
    }

    /// <summary>
    /// Places one pooled supercharge effect at the player. An empty pool skips it.
    /// </summary>
    void SpawnAcelParticle()
    {
        GameObject PooledObject;
        PooledObject = SuperchargedPoolerScript.current.GetPooledObject();

        if (PooledObject == null) return;

        PooledObject.transform.position = this.MyTransform.position;
        PooledObject.transform.rotation = this.MyTransform.rotation;

        PooledObject.SetActive(true);

    }

    /// <summary>
    /// Counts gems and turns every third one into a coin. Gems 1 and 2 add nothing; the third adds
    /// a coin and resets the count to 0.
    /// </summary>
    void GemToGold()
    {
        gemCount++;

        if (gemCount == 3)
        {
            goldCoinCount++;
            goldCoinInGameText.text = goldCoinCount.ToString() + "";
            gemCount = 0;

        }


    }

    /// <summary>
    /// Uses this object's AudioSource, replacing its clip and turning looping off. Skipped when
    /// sound effects are off.
    /// </summary>
    public void PlayGameOverSound()
    {

        if (GameController.instance.isSoundEffectOn == true)
        {
            audio.loop = false;
            audio.clip = GameOverSound;
            audio.Play();
        }


    }


    /// <summary>
    /// Plays without checking the sound setting. The enemy branch checks it before calling.
    /// </summary>
    public void ZombieHurtSound()
    {

        audio.clip = ZombieHurt;
        audio.Play();

    }


    /// <summary>
    /// Moves the player up at speed 8 for 0.75 s while the death animation plays. It then points
    /// down with speed 0, so the body stays where it is.
    /// </summary>
    IEnumerator normalDeathAnim()
    {
  

        direction = Vector3.up;

        speed = 8;

        animator.SetBool("Death_b", true);


        yield return new WaitForSeconds(0.75f);

        direction = -Vector3.up;

        speed = 0;
 
    }



    /// <summary>
    /// Rises at speed 8 for 0.4 s, then sets healthDeath, which stops Update from starting this
    /// coroutine, and stops the body. After 1.75 s more it raises turnOffPlayer.
    /// </summary>
    IEnumerator transformIntoZambie()
    {



        direction = Vector3.up;

        speed = 8;

        animator.SetBool("Death_b", true);


        yield return new WaitForSeconds(0.4f);

        direction = -Vector3.up;

        healthDeath = true;

        speed = 0;


        yield return new WaitForSeconds(0.75f);


        yield return new WaitForSeconds(1f);

        turnOffPlayer = true;


    }



    /// <summary>
    /// Enables the restart and menu buttons 1.5 s after game over.
    /// </summary>
    IEnumerator gameOverActivateButton()
    {
        yield return new WaitForSeconds(1.5f);

        restartButton.interactable = true;
        menuButton.interactable = true;

    }


    /// <summary>
    /// Ends a run. It disables the front collider, takes a screenshot, hides dialogs 1, 2, 3, 7, 8
    /// and 9, and shows the one picked in Awake. Coins are doubled in place when doubleCoins is set
    /// and then banked, and a life is spent if any remain; all of this is saved before GameOver2
    /// runs. Clearing levelHasBegan stops taps from starting play again.
    /// </summary>
    public void gameOver()
    {




        FrontCollider.SetActive(false);

        AppAdvisory.SharingSystem.VSSHARE.DOTakeScreenShot();




        Dialog[1].SetActive(false);
        Dialog[3].SetActive(false);
        Dialog[2].SetActive(false);
        Dialog[7].SetActive(false);
        Dialog[8].SetActive(false);
        Dialog[9].SetActive(false);

        Dialog[DialogSelect].SetActive(true);

        StartCoroutine(gameOverActivateButton());

        if (GameController.instance.doubleCoins)
        {
            // Doubling changes goldCoinCount itself, but its text is not refreshed here.
            goldCoinCount *= 2;
        }

        GameController.instance.coins += goldCoinCount;

        if (GameController.instance.lives > 0)
        {
            GameController.instance.lives = GameController.instance.lives - 1;
        }
        GameController.instance.Save();

        //*Give XP*//
        GameplayControllerLanvodex.instance.GameOver2();
        // The lives check runs after the save, so a run that spends the last life also calls
        // LivesController.Reset.
        if (GameController.instance.lives == 0)
            LivesController.instance.Reset();

        LoadingScreen.instance.levelHasBegan = false;
    }
    /// <summary>
    /// Hides the game-over animator's object and the screenshot icon. It does not reload the scene
    /// or reset the player.
    /// </summary>
    public void restart()
    {
        gameOverAnimator.gameObject.SetActive(false);

        AppAdvisory.SharingSystem.VSSHARE.DOHideScreenshotIcon();
    }

    /// <summary>
    /// Reads the saved Resolution value: 360 spawns every 0.06 s, 450 every 0.04 s, and 720 or any
    /// other value every 0.02 s.
    /// </summary>
    void setSuperChargeParticle()
    {
        if (PlayerPrefs.GetInt("Resolution") == 360)
        {
            shortWait = new WaitForSeconds(0.06f);
            shortWait2 = new WaitForSeconds(0.06f);

        }
        else if (PlayerPrefs.GetInt("Resolution") == 450)
        {
            shortWait = new WaitForSeconds(0.04f);
            shortWait2 = new WaitForSeconds(0.04f);

        }
        else if (PlayerPrefs.GetInt("Resolution") == 720)
        {
            shortWait = new WaitForSeconds(0.02f);
            shortWait2 = new WaitForSeconds(0.02f);

        }
        else
        {
            shortWait = new WaitForSeconds(0.02f);
            shortWait2 = new WaitForSeconds(0.02f);
        }
    }
    /// <summary>
    /// Runs first in Awake and reads the selection from GameController, which must already exist.
    /// </summary>
    void setSelectedCharacter()
    {

        int selectChar = GameController.instance.selectedPlayerZenlebex;

        for (int i = 0; i < Character.Length; ++i)
        {


            Character[i].SetActive(false);

        }



        // selectedPlayerZenlebex must be a valid index into Character. Every other character is
        // hidden first.
        Character[selectChar].SetActive(true);
    }
    /// <summary>
    /// Applies each saved gear. A gear is on only when its PlayerPrefs key is 1 and the matching
    /// weaponsZenlebex entry, at indexes 0 to 6, is true. Besides visibility, it sets health,
    /// shield, nitro and scale.
    /// </summary>
    public void setAccessory()
    {


        int tempFork = PlayerPrefs.GetInt("Fork");
        // FindGameObjectWithTag returns only active objects, so the tagged Fork and Hammer must be
        // active when this runs, or the SetActive calls below get null.
        Fork = GameObject.FindGameObjectWithTag("Fork");
        // Each gear needs both its saved flag and its owned entry in weaponsZenlebex.
        if (tempFork == 1 && GameController.instance.weaponsZenlebex[0] == true)
        {
            Fork.SetActive(true);
            haveFork = true;
        }
        else
        {
            Fork.SetActive(false);
            haveFork = false;
        }


        int tempHammer = PlayerPrefs.GetInt("Hammer");
        Hammer = GameObject.FindGameObjectWithTag("Hammer");
        if (tempHammer == 1 && GameController.instance.weaponsZenlebex[3] == true)
        {
            Hammer.SetActive(true);
        }
        else
        {
            Hammer.SetActive(false);
        }


        int tempShield = PlayerPrefs.GetInt("Shield");
        if (tempShield == 1 && GameController.instance.weaponsZenlebex[1] == true)
        {
            Shield.SetActive(true);
            // A gear shield sets haveShield but not gotShield, so the timeout in Update never
            // removes it.
            haveShield = true;
        }
        else
        {
            Shield.SetActive(false);
            haveShield = false;
        }

        int tempCoinMagnet = PlayerPrefs.GetInt("CoinMagnet");
        if (tempCoinMagnet == 1 && GameController.instance.weaponsZenlebex[2] == true)
        {
            // This gear doubles the health bar: max 200, starting at 200, with its icon shown.
            // Otherwise the max is 100 and health starts at startHealth.
            healthSlider.maxValue = 200;
            health = 200;
            healthSlider.value = 200;

            health200Icon.SetActive(true);
        }
        else
        {
            healthSlider.maxValue = 100;
            health = startHealth;
            healthSlider.value = startHealth;

            health200Icon.SetActive(false);
        }

        int tempNitro = PlayerPrefs.GetInt("Nitro");
        if (tempNitro == 1 && GameController.instance.weaponsZenlebex[4] == true)
        {
            // Nitro makes Accelerate use the NitroSpeed bands and starts the nitro particle loop
            // once play begins.
            haveNitro = true;
         
        }
        else
        {
          
            haveNitro = false;
        }

        int tempShrinkPosion = PlayerPrefs.GetInt("ShrinkPosion");
        if (tempShrinkPosion == 1 && GameController.instance.weaponsZenlebex[5] == true)
        {
            haveShrinkPosion = true;

            // The shrink gear takes 0.2 off the scale for the whole run, and haveShrinkPosion
            // blocks ShrinkPosion pickups.
            MyTransform.localScale -= new Vector3(0.2f, 0.2f, 0.2f);

        }
        else
        {
            haveShrinkPosion = false;
        }

        int tempEnlargePosion = PlayerPrefs.GetInt("EnlargePosion");
        if (tempEnlargePosion == 1 && GameController.instance.weaponsZenlebex[6] == true)
        {
            haveEnlargePosion = true;
     

            // The enlarge gear adds 0.5 to the scale and sets growBig. Because haveEnlargePosion
            // blocks the timeout in Update, the player stays enlarged and hazard-proof for the
            // run, and Posion and ShrinkPosion pickups are refused while growBig holds. With the
            // shrink gear also on, the net change is +0.3.
            MyTransform.localScale += new Vector3(0.5f, 0.5f, 0.5f);
            growBig = true;

        }
        else
        {
            haveEnlargePosion = false;

            growBig = false;
        }



    }
    /// <summary>
    /// Loads the character scene without hiding the screenshot icon, unlike CharSelectMenu.
    /// </summary>
    public void CharacterSelectMenu() {
        SceneManager.LoadScene("CharacterSelectMenu");
    }
    /// <summary>
    /// Each of these menu methods loads its scene by name, which must be in the build, and then
    /// hides the screenshot icon.
    /// </summary>
    public void MainMenu()
    {
        SceneManager.LoadScene("MainMenu2");

        AppAdvisory.SharingSystem.VSSHARE.DOHideScreenshotIcon();
    }
    public void LevelMenu()
    {
        SceneManager.LoadScene("LevelMenu");

        AppAdvisory.SharingSystem.VSSHARE.DOHideScreenshotIcon();
    }

    public void CharSelectMenu()
    {
        SceneManager.LoadScene("CharacterSelectMenu");

        AppAdvisory.SharingSystem.VSSHARE.DOHideScreenshotIcon();
    }

    public void GearSelectMenu()
    {
        SceneManager.LoadScene("GearMenu");

        AppAdvisory.SharingSystem.VSSHARE.DOHideScreenshotIcon();
    }
}
