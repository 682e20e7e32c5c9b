/*
 * Drives one chaser that trails the police object at first, then turns into a zombie and hunts the
 * player. Start caches the player's SimplePeopleController and the police GhostScript. Each Update
 * then picks a target and paces an approach/retreat cycle on timer2. It also sets a speed from the
 * player's speed, the distance and the score, moves, and picks an animation. The transformation
 * fires once, when the police is killed or score passes 40, and attacks can start only after it.
 * An attack runs as a timed coroutine that calls Attack, which takes coins and health from the
 * controller and re-rolls the approach intervals that Update reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ZombieScript : MonoBehaviour {

	public GameObject mainCharacter;
    public GameObject particleSysBlack;
    /// <summary>
    /// Units per second toward the target this frame, recomputed in Update and passed to
    /// MoveTowards.
    /// </summary>
    private float speed;
    private float speed2;
    public float zombieMaxSpeed = 13f;
	public float timeBetweenAttacks = 0.5f;
	/// <summary>
	/// Attack range measured with Vector3.Distance; anything closer than minDistance - 0.5 also
	/// triggers the half-speed slowdown.
	/// </summary>
	public float minDistance = 1f;	
	/// <summary>
	/// Default catch-up threshold, copied into minDistance3 whenever the tighter 1-unit threshold
	/// is not in force.
	/// </summary>
	public float minDistance2 = 5f;	
	private float maxSpeed;
	/// <summary>
	/// Threshold in use this frame, beyond which the zombie sprints: 1 while approaching with score
	/// over 100, else minDistance2.
	/// </summary>
	private float minDistance3;
	/// <summary>
	/// Seconds since the last attack started; reset at the start of PlayZambieAttackAnimation.
	/// </summary>
	private float timer;
	public Animator animator;
	private bool gamePlaying;
	private bool stopFollow;
	/// <summary>
	/// Set once when the transformation fires and never cleared here; gates attacks, the player
	/// target and one slower speed branch.
	/// </summary>
	private bool activateAttack;
	/// <summary>
	/// True from attack start until 0.3 s in; it blocks overlapping attacks and selects the attack
	/// animation.
	/// </summary>
	public bool attacking;
    /// <summary>
    /// While true, speed copies the player's speed so the zombie keeps pace for the 0.4 s attack.
    /// </summary>
    public bool attackMaintainSpeed;
    private SimplePeopleController controller;

    public GameObject ZamBody;
    public GameObject ZamUpperBody;
    public GameObject police;
    private GhostScript ghostScript;
    private Vector3 characterPosition;
    public float distance;
    public float playerDistance;
    public float pDistance;
    public GameObject particleSys;

    public Image damageImage;

    public float flashSpeed = 5f;
    /// <summary>
    /// Color takes components from 0 to 1: full red at an alpha of 120 out of 255.
    /// </summary>
    public Color flashColour = new Color(1f, 0f, 0f, 120f / 255f);
    /// <summary>
    /// Set by Attack, then consumed and cleared by the next Update to show the damage flash.
    /// </summary>
    private bool damaged;

    /// <summary>
    /// Approach cooldown in use; each frame Update copies one of the three interval fields into it,
    /// chosen by the player's acceleration flags.
    /// </summary>
    public float timeBetweenApproach = 10f;
    private float timeBetweenApproach1 = 2f;    
    /// <summary>
    /// Exclusive upper bound for the integer re-roll of timeBetweenApproach1; with 2 the roll is
    /// always 1.
    /// </summary>
    public int timeBetweenApproach1A = 2;    
    private float timeBetweenApproach2 = 3f;    
    /// <summary>
    /// Exclusive upper bound for the re-roll of timeBetweenApproach2; with 3 the roll is 1 or 2.
    /// </summary>
    public int timeBetweenApproach2A = 3;    
    public float timeBetweenApproach3 = 4f;
    /// <summary>
    /// Base value rolled in Attack from 3, 6, 8, 10 or 12 seconds; timeBetweenApproach3 is this
    /// minus 3 above score 400.
    /// </summary>
    public float timeBetweenApproach3A = 4f;
    private bool approaching;
    /// <summary>
    /// How long an approach lasts; Update rebuilds it every frame as a score-bracket base plus
    /// attackDuration.
    /// </summary>
    public float timeBetweenStopApproach = 1f;    
    public float attackDuration = 1f;
    private bool stopApproaching;
    private int TBARandom3;
    private int TBARandom2;
    private int TBARandom1;
    private float timer2;
    private float timer3;

    /// <summary>
    /// 1 or 2, rolled when an approach begins: 1 plays zombie_attack_00 and 2 plays Zombie_Walk.
    /// </summary>
    private int ApproachAnimRandom;
    
    /// <summary>
    /// Reused wait objects, so the coroutines don't allocate a new WaitForSeconds on each call.
    /// </summary>
    WaitForSeconds Wait = new WaitForSeconds(0.25f);
    WaitForSeconds Wait2 = new WaitForSeconds(1f);

    private bool eatPlayerDone;

    /// <summary>
    /// 1 or 2, because integer Random.Range excludes the upper bound; it chooses the animation held
    /// after eating the player.
    /// </summary>
    private int zDeadRandomNumber;

    void Awake ()
	{

        speed = 0f;

        animator = GetComponent <Animator> ();

        if (speed == 0)
        {
            // Integer roll of 0 to 2: both 0 and 2 play Zombie_Idle, so idle is twice as likely as
            // eating.
            int rnd = Random.Range(0, 3);

            if (rnd == 0)
            {
                animator.Play("Zombie_Idle");
            } else if (rnd == 1)
            {
                animator.Play("Zombie_Eating");
            }   else if (rnd == 2)
            {
                animator.Play("Zombie_Idle");
            }
        }

        zDeadRandomNumber = Random.Range(1, 3);
    }

    void Start ()
    {
        speed = 0f;

        // Caches the components Update reads every frame, so mainCharacter and police must be
        // assigned before Start.
        controller = mainCharacter.GetComponent<SimplePeopleController>();
        ghostScript = police.GetComponent<GhostScript>();
        characterPosition = police.transform.position;
        pDistance = Vector3.Distance(police.transform.position, transform.position);
        minDistance3 = minDistance2;
        eatPlayerDone = false;
        // The zombie body stays hidden until becomeZambie shows it.
        ZamBody.SetActive(false);
    }

	void Update ()
    {
        playerDistance = Vector3.Distance(mainCharacter.transform.position, transform.position);
        pDistance = Vector3.Distance(police.transform.position, transform.position);

        timer += Time.deltaTime; // Time since last attack

	    // && binds before ||, so the player becomes the target if the police was killed after the
	    // transformation, or whenever score is over 30. The player target is lowered 0.1 units in
	    // y.
	    if (ghostScript.pkilled && activateAttack || controller.score > 30)
		{
            characterPosition = new Vector3(mainCharacter.transform.position.x, mainCharacter.transform.position.y - 0.1f, mainCharacter.transform.position.z);
            distance = playerDistance;
        }
		else
		{
			characterPosition = police.transform.position;
			distance = pDistance; 
    	}

    	// If the time since last attack is greater than timeBetweenAttacks, 
		// and the character is close enough then attack, player is alive, and zam is not already attacking
		if(timer >= timeBetweenAttacks && distance < minDistance && activateAttack && controller.health > 0 && !attacking)
		{
			attacking = true;
			// The coroutine clears attacking itself after 0.3 s, so at most one attack runs at a
			// time.
			StartCoroutine(PlayZambieAttackAnimation());
		}

        // Approaches get longer at higher scores: score 450 with attackDuration 1 gives 5 s, and
        // any score below 200 gives 2 s.
        if (controller.score >= 200 && controller.score < 300)
        {
            timeBetweenStopApproach = 2f + attackDuration;
        }
        else if (controller.score >= 300 && controller.score < 400)
        {
            timeBetweenStopApproach = 3f + attackDuration;
        }
        else if (controller.score >= 400 && controller.score < 500)
        {
            timeBetweenStopApproach = 4f + attackDuration;
        }
        else if (controller.score >= 500 && controller.score < 600)
        {
            timeBetweenStopApproach = 5f + attackDuration;
        }
        else if (controller.score >= 600 && controller.score < 700)
        {
            timeBetweenStopApproach = 7f + attackDuration;
        }
        else if (controller.score >= 700 && controller.score < 800)
        {
            timeBetweenStopApproach = 9f + attackDuration;
        }
        else if (controller.score >= 800)
        {
            timeBetweenStopApproach = 10f + attackDuration;
        }
        else
        {
            timeBetweenStopApproach = 1f + attackDuration;            
        }

        timer2 += Time.deltaTime; 
        timer3 += Time.deltaTime; 

        // timer2 times both phases and resets at each switch, so the cycle alternates a
        // timeBetweenApproach wait with a timeBetweenStopApproach approach.
        if (timer2 >= timeBetweenApproach && !approaching)
        {
            timer2 = 0f;
            approaching = true;
            stopApproaching = false;
            ApproachAnimRandom = Random.Range(1, 3);
        } else if (timer2 >= timeBetweenStopApproach && !stopApproaching)
        {
            timer2 = 0f;
            approaching = false;
            stopApproaching = true;

        }

        if (controller.isPlaying)
        {
            gamePlaying = true;
        } else
        {
            gamePlaying = false;
        }

        // Playing
        if (gamePlaying)
        {
            

            // If we are in the world and playing
            if (controller.speed > 1f)
            {
                // The zombie moves only while the player runs faster than 1 and this object is
                // above y 0; otherwise speed is 0.
                if (transform.position.y > 0f)
                {

                    // During an approach above score 100 the sprint threshold shrinks to 1, so the
                    // zombie sprints in close instead of holding back at minDistance2.
                    if (controller.score > 100 && approaching)
                    {
                        minDistance3 = 1f;
                    }
                    else
                    {
                        minDistance3 = minDistance2;
                    }

                    if (attackMaintainSpeed)
                    {
                        speed = controller.speed;
                    }
                    else
                    {

                        // Far From player, catch up
                        if (distance > minDistance3)
                        {
                            // The first matching branch wins. With zombieMaxSpeed 13, the zombie
                            // runs 16 beyond minDistance3 and 6.5 when closer than 0.5. At score
                            // 600 and mid distance it gets a random 13.5 to 15.5.
                            speed = zombieMaxSpeed + 3f;
                            
                        }
                        // Very Close to player, slow down
                        else if (distance < minDistance - 0.5f)
                        {
                            speed = zombieMaxSpeed / 2;
                        }
                        // Normal speed
                        else if (controller.score >= 280 && controller.score < 550)
                        {
                            speed = Random.Range(zombieMaxSpeed, zombieMaxSpeed + 1.5f);
                        }
                        else if (controller.score >= 550)
                        {
                            speed = Random.Range(zombieMaxSpeed + .5f, zombieMaxSpeed + 2.5f);
                        }
                        else if (controller.score > 40 && controller.score < 80 && activateAttack)
                        {
                            // Reached only below score 280, so after the transformation, at scores
                            // 41 to 79, the zombie holds a steady zombieMaxSpeed - 1.
                            speed = zombieMaxSpeed - 1f;
                        }
                        else
                        {
                            speed = Random.Range(zombieMaxSpeed - .5f, zombieMaxSpeed + .50f);
                        }
                    }
                }
                else
                {
                    speed = 0f;
                }
                    
            }
            // Otherwise don't move
            else
            {
                speed = 0f;
            }

            // MoveTowards never overshoots characterPosition, so a large speed can't carry the
            // zombie past its target.
            transform.position = Vector3.MoveTowards(transform.position, characterPosition, speed * Time.deltaTime);
            transform.LookAt(characterPosition);
        }

        // Once the player is dead, physics takes over and the zombie backs away at 1.3 units/s.
        // eatPlayerDone turns true after EatPlayer's one-second wait, which ends this phase.
        if (controller.health <= 0f && !eatPlayerDone)
        {
            GetComponent<Rigidbody>().isKinematic = false;
            speed2 = 1.3f;

            animator.Play("Zombie_Walk");

            transform.position -= transform.forward * (Time.deltaTime) * (speed2);

            StartCoroutine(EatPlayer());
        }
        else if (eatPlayerDone)
        {
            speed = 0f;

            switch (zDeadRandomNumber)
            {
                case 1:
                    animator.Play("Zombie_Walk");
                    break;

                case 2:
                    animator.Play("Zombie_Idle");
                    break;
            }
        }
        else if (attacking)
        {
            // The attack animation outranks the approach animation but not the death states above.
            animator.Play("zombie_attack_01");
        } else if (approaching && !attacking)
        {
            switch (ApproachAnimRandom)
            {
                case 1:
                    animator.Play("zombie_attack_00");
                    break;

                case 2:
                    animator.Play("Zombie_Walk");
                    break;
            }

        }        else
        {
            // When neither approaching nor attacking, the zombie plays the walk animation; while
            // playing, speed is recomputed next frame anyway.
            speed = 0f;
            animator.Play("Zombie_Walk");
        }

        // Attack sets damaged between Updates, so one frame shows the full flash colour. After
        // that, each frame lerps it toward clear by flashSpeed * deltaTime, about 0.08 at 5 and 60
        // fps.
        if (damaged)
        {
            damageImage.color = flashColour;
        }
        else
        {
            damageImage.color = Color.Lerp(damageImage.color, Color.clear, flashSpeed * Time.deltaTime);
        }
        // Cleared every frame, so each hit shows the flash once.
        damaged = false;

        // & on bools is a logical AND that evaluates both sides; accelerate2 wins over accelerate
        // when picking the interval rolled in Attack.
        if ((!controller.accelerate) & (!controller.accelerate2))
        {
            timeBetweenApproach = timeBetweenApproach1;
        } else if ((controller.accelerate) & (!controller.accelerate2))
        {
            timeBetweenApproach = timeBetweenApproach2;
        } else if (controller.accelerate2)
        {
            timeBetweenApproach = timeBetweenApproach3;
        }

        
        // activateAttack limits this to a single run, on the first frame the police is killed or
        // score passes 40.
        if ((ghostScript.pkilled && !activateAttack) || (controller.score > 40 && !activateAttack)) {
            activateAttack = true;

            GameObject laserEffect = LaserPoolerScript.current.GetPooledObject();

            // If the pool is empty the transformation coroutine still starts, without the effect.
            if (laserEffect != null)
            {
                laserEffect.transform.position = police.transform.position;
                laserEffect.transform.rotation = transform.rotation;
                laserEffect.SetActive(true);
            }

            StartCoroutine(becomeZambie());
        }
    }


    /// <summary>
    /// After 0.25 s the police object is hidden and the zombie body shown, so the laser effect
    /// plays before the swap.
    /// </summary>
    IEnumerator becomeZambie()
    {
        yield return Wait;

        police.SetActive(false); 

        ZamBody.SetActive(true);       
    }

    /// <summary>
    /// Sets the flag that moves Update from backing away to the held dead animation.
    /// </summary>
    IEnumerator EatPlayer()
    {
        yield return Wait2;
        eatPlayerDone = true;
    }

    /// <summary>
    /// Timeline: at 0 s reset timer and lock speed to the player's; at 0.2 s apply damage; at 0.3 s
    /// clear attacking; at 0.4 s release speed. With timeBetweenAttacks 0.5, the next attack can
    /// start 0.5 s after this one began.
    /// </summary>
    IEnumerator PlayZambieAttackAnimation ()
	{
		timer = 0f;

        attackMaintainSpeed = true;

        yield return new WaitForSeconds (0.2f);

        Attack();

        yield return new WaitForSeconds (0.1f);
		
		attacking = false;

        yield return new WaitForSeconds(0.1f);

        attackMaintainSpeed = false;
    }

    void Attack ()
	{

        // A shield or growBig blocks all loss; either way speed drops to 0.1 and the intervals
        // below are re-rolled.
        if (!controller.haveShield && !controller.growBig)
        {
            speed = 0.1f;
            damaged = true;

            if (GameController.instance.isSoundEffectOn)
            {
                GameObject hurtSound = PlayerHurtSoundPoolerScript.current.GetPooledObject();

                // An empty pool skips only the sound; the coin and health loss and the interval
                // re-roll still follow.
                if (hurtSound != null)
                {
                    hurtSound.transform.position = transform.position;
                    hurtSound.transform.rotation = transform.rotation;
                    hurtSound.SetActive(true);
                }
            }

            // For example, 3 coins become 2 and the effects play 3 units above the player. With 1
            // or 0 coins the count ends at 0 with no effects, which clamps away negatives.
            controller.goldCoinCount -= 1;

            if (controller.goldCoinCount > 0)
            {
                controller.goldCoinInGameText.text = controller.goldCoinCount + string.Empty;
                Vector3 offset = new Vector3(0, 3f, 0);

                GameObject blackSmokeEffect = BlackSmokePoolerScript.current.GetPooledObject();

                // An empty effect pool skips only the effect, not the health loss.
                if (blackSmokeEffect != null)
                {
                    blackSmokeEffect.transform.position = controller.transform.position + offset;
                    blackSmokeEffect.transform.rotation = transform.rotation;
                    blackSmokeEffect.SetActive(true);
                }

                GameObject coinPopupEffect = CoinPoolerScript1.current.GetPooledObject();
                // If pooling fails it will return null
                if (coinPopupEffect != null)
                {
                    coinPopupEffect.transform.position = controller.transform.position + offset;
                    coinPopupEffect.transform.rotation = transform.rotation;
                    coinPopupEffect.SetActive(true);
                }
            } else
            {
                controller.goldCoinCount = 0;
                controller.goldCoinInGameText.text = controller.goldCoinCount + string.Empty;
            }

            // Each hit costs 5 health with no floor here; Update's health <= 0 checks then start
            // the eating phase.
            controller.health -= 5f;
            controller.healthSlider.value = controller.health;
        }
        else
	    {
		    speed = 0.1f;
	    }

        // An integer roll of 1 to 5 maps to 12, 3, 6, 8 or 10 seconds.
        TBARandom3 = Random.Range(1, 6);

        if (TBARandom3 == 1)
        {
            timeBetweenApproach3A = 12f;
        } else if (TBARandom3 == 2)
        {
            timeBetweenApproach3A = 3f;
        } else if (TBARandom3 == 3)
        {
            timeBetweenApproach3A = 6f;
        } else if (TBARandom3 == 4)
        {
            timeBetweenApproach3A = 8f;
        } else if (TBARandom3 == 5)
        {
            timeBetweenApproach3A = 10f;
        }

        // Above score 400 the intervals shrink to 9, 0, 3, 5 or 7, so a roll of 2 lets the next
        // approach start at once.
        if (controller.score > 400)
        {
            timeBetweenApproach3 = timeBetweenApproach3A - 3f;
        }
        else
        {
            timeBetweenApproach3 = timeBetweenApproach3A;
        }

        // Integer Random.Range excludes the upper bound, so with the defaults timeBetweenApproach2
        // becomes 1 or 2 and timeBetweenApproach1 is always 1.
        TBARandom2 = Random.Range(1, timeBetweenApproach2A);
        timeBetweenApproach2 = TBARandom2;

        TBARandom1 = Random.Range(1, timeBetweenApproach1A);
        timeBetweenApproach1 = TBARandom1;

    }
}
