/*
 * Drives a chasing zombie that follows the player, attacks in range and switches between idle,
 * walk, attack and eating animations. Each Update refreshes the distance to the player, derives
 * the approach cycle lengths from the score and the player's acceleration flags, moves the zombie
 * by a set of speed rules, then picks an animation and fades the damage overlay. An attack runs as
 * a timed coroutine that calls Attack, which costs the player health and a coin and re-rolls the
 * rest intervals that Update reads. All of this reads and writes state on the player's
 * SimplePeopleController, such as health, score, speed, coins and flags.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ZombieScript4 : MonoBehaviour
{
	/// <summary>
	/// Base chase speed in units per second; the chase rules add offsets or randomise around it,
	/// e.g. 13 gives 12.5 to 13.5 at low scores.
	/// </summary>
	public float zombieMaxSpeed = 13f;
	public GameObject mainCharacter;
	public float timeBetweenAttacks = 0.5f;
	/// <summary>
	/// Attack reach: attacks start only closer than this, and closer than this minus 0.5 the zombie
	/// drops to half speed.
	/// </summary>
	public float minDistance = 1f;
	/// <summary>
	/// minDistance2 and minDistance4 are the two sprint thresholds copied into minDistance3; beyond
	/// the active one the zombie runs at zombieMaxSpeed plus chaseSpeedOffset.
	/// </summary>
	public float minDistance2 = 5f;
	public float minDistance4 = 1f;
	public float chaseSpeedOffset = 3.5f;
	public float preGameminDistance = 2f;
	public float coinPopHeight = 3f;
	/// <summary>
	/// The chase target is the player position lowered on y by this amount.
	/// </summary>
	public float characterPositionOffset = 0.05F;
	public GameObject particleSys;
	public GameObject particleSysBlack;
	public float flashSpeed = 5f;
	public Color flashColour = new Color (1f, 0f, 0f, 120f / 255f);
	/// <summary>
	/// Rest time before each approach; Update overwrites it at the end of every frame from one of
	/// the three tiers below, so the inspector value only counts during the first frame.
	/// </summary>
	public float timeBetweenApproach = 10f;
	/// <summary>
	/// Tier intervals chosen by the player's acceleration flags; Attack re-rolls them, using the A
	/// fields as integer upper bounds for tiers 1 and 2 and as the rolled value for tier 3.
	/// </summary>
	private float timeBetweenApproach1 = 2f;
	public int timeBetweenApproach1A = 2;
	private float timeBetweenApproach2 = 3f;
	public int timeBetweenApproach2A = 3;
	public float timeBetweenApproach3 = 4f;
	public float timeBetweenApproach3A = 4f;
	/// <summary>
	/// Length of each approach phase; Update recomputes it from the score every frame.
	/// </summary>
	public float timeBetweenStopApproach = 1f;
	private float speed;
	private float speed2;
	private float maxSpeed;
	private float minDistance3;
	/// <summary>
	/// Seconds since the last attack began; the attack coroutine resets it.
	/// </summary>
	private float timer;

	public Animator animator;

	private bool gamePlaying;
	private bool stopFollow;
	private bool activateAttack;
	/// <summary>
	/// True for 0.3 s from the start of an attack; it blocks a second attack coroutine and selects
	/// the attack animation.
	/// </summary>
	public bool attacking;
	/// <summary>
	/// True for 0.4 s from the start of an attack, during which the zombie matches the player's
	/// speed.
	/// </summary>
	public bool attackMaintainSpeed;
	private SimplePeopleController controller;

	public GameObject ZamBody;
	public GameObject ZamUpperBody;
	private Vector3 characterPosition;
	public float distance;
	public float playerDistance;
	public float attackDuration = 1f;
	public Image damageImage;
	private bool damaged;
	private bool approaching;
	private bool stopApproaching;
	private int TBARandom3;
	private int TBARandom2;
	private int TBARandom1;
	/// <summary>
	/// Time spent in the current approach or rest phase.
	/// </summary>
	private float timer2;
	private float timer3;
	/// <summary>
	/// Rolled as 1 or 2 at each approach start to pick the approach animation.
	/// </summary>
	private int ApproachAnimRandom;
	private bool eatPlayerDone;
	/// <summary>
	/// Rolled once in Awake as 1 or 2 to pick the animation shown after the player is eaten.
	/// </summary>
	private int zDeadRandomNumber;
	public bool preGameActivityEnable;
	public bool preGameAttackEnable;

	#region UnityMethods

	void Awake ()
	{
		speed = 0f;
		animator = GetComponent<Animator> ();

		if (speed == 0)
		{
			// Integer Random.Range excludes its upper bound, so random is 0, 1 or 2: idle for 0
			// and 2, eating for 1, making idle twice as likely.
			int random = Random.Range (0, 3);
			if (random == 0) { animator.Play ("Zombie_Idle"); }
			else if (random == 1) { animator.Play ("Zombie_Eating"); }
			else if (random == 2) { animator.Play ("Zombie_Idle"); }
			else if (random == 3) { animator.Play ("Zombie_Eating"); }
		}

		zDeadRandomNumber = Random.Range (1, 3);

		controller = mainCharacter.GetComponent<SimplePeopleController>();
	}

	void Start ()
	{
		speed = 0f;
		controller = mainCharacter.GetComponent<SimplePeopleController>();

		// Begin with the normal sprint threshold until a chase frame picks one.
		minDistance3 = minDistance2;
		ZamBody.SetActive (true);
		characterPosition = new Vector3 (mainCharacter.transform.position.x, mainCharacter.transform.position.y - characterPositionOffset, mainCharacter.transform.position.z);
		distance = playerDistance;
	}

	void Update()
	{
		// Distance and target are refreshed first, so every rule below uses this frame's player
		// position.
		playerDistance = Vector3.Distance(mainCharacter.transform.position, transform.position);	
		timer += Time.deltaTime;
		characterPosition = new Vector3 (mainCharacter.transform.position.x, mainCharacter.transform.position.y - characterPositionOffset, mainCharacter.transform.position.z);
		distance = playerDistance;

		// An attack needs all of: cooldown elapsed, player within minDistance, attacks enabled,
		// player alive and no attack running. activateAttack here still holds the value set during
		// the previous frame.
		if (timer >= timeBetweenAttacks && distance < minDistance && activateAttack && controller.health > 0 && !attacking) {
			attacking = true;
			StartCoroutine (PlayZambieAttackAnimation ());
		}
			
		//CHANGE ZOMBIE TIME BETWEEN ATTACKS PER LEVEL ACHIEVED
		if (controller.score >= 200 && controller.score < 300) {
			timeBetweenStopApproach = 2f + attackDuration;
		}
		else if (controller.score >= 300 && controller.score < 400) {
			timeBetweenStopApproach = 3f + attackDuration;
		}
		else if (controller.score >= 400 && controller.score < 500) {
			timeBetweenStopApproach = 4f + attackDuration;
		}
		else if (controller.score >= 500 && controller.score < 600) {
			timeBetweenStopApproach = 5f + attackDuration;
		}
		else if (controller.score >= 600 && controller.score < 700) {
			timeBetweenStopApproach = 7f + attackDuration;
		}
		else if (controller.score >= 700 && controller.score < 800) {
			timeBetweenStopApproach = 9f + attackDuration;
		}
		else if (controller.score >= 800)  {
			timeBetweenStopApproach = 10f + attackDuration;
		}
		else {
			timeBetweenStopApproach = 1f + attackDuration;
		}


		timer2 += Time.deltaTime;
		timer3 += Time.deltaTime;
		// Two-phase cycle on timer2: after timeBetweenApproach seconds of rest an approach starts
		// and rolls its animation, and after timeBetweenStopApproach seconds it ends. The two
		// flags let each phase start only once, and the rest check comes first, so a resting
		// zombie whose both times have passed starts approaching.
		if (timer2 >= timeBetweenApproach && !approaching) {
			timer2 = 0f;
			approaching = true;
			stopApproaching = false;
			ApproachAnimRandom = Random.Range (1, 3);
		} else if (timer2 >= timeBetweenStopApproach && !stopApproaching) {
			timer2 = 0f;
			approaching = false;
			stopApproaching = true;
		}
			
		// The first left click marks the run as started; nothing here sets it back to false.
		if (Input.GetMouseButtonDown(0))
		{
			gamePlaying = true;
		}

		//ZOMBIE FOLLOW------------- START

		if (controller.isPlaying)
		{
			// The zombie moves only while the player runs faster than 1 and the zombie is above y
			// = 0; otherwise it stands still.
			if (controller.speed > 1) {
				if (transform.position.y > 0) {
					// Once the score passes 100, an approaching zombie uses minDistance4, so with
					// defaults it keeps sprinting until 1 unit away instead of 5.
					if (controller.score > 100 && approaching) {
						minDistance3 = minDistance4;
					} else {
						minDistance3 = minDistance2;
					}

					// At a score of 20 or less the zombie trails 4 units per second slower than
					// the player and cannot attack, e.g. player speed 10 gives 6.
					if (controller.score <= 20) {
						speed = controller.speed - 4f;
						activateAttack = false;
					} else {
						activateAttack = true;
						// Speed rules in priority order: during an attack match the player; beyond
						// the sprint threshold run at 16.5 with defaults; closer than minDistance
						// minus 0.5 drop to half, 6.5; otherwise take a random speed each frame,
						// 13 to 14.5 for scores 280 to 549, 13.5 to 15.5 from 550, else 12.5 to
						// 13.5.
						if (attackMaintainSpeed) {speed = controller.speed;}
						else if (distance > minDistance3) {speed = zombieMaxSpeed + chaseSpeedOffset;}
						else if (distance < minDistance - 0.5f) {speed = zombieMaxSpeed/2;}
						else if (controller.score >= 280 && controller.score < 550) {speed = Random.Range(zombieMaxSpeed, zombieMaxSpeed + 1.5f);}
						else if (controller.score >= 550) {speed = Random.Range(zombieMaxSpeed + 0.5f, zombieMaxSpeed + 2.5f);}
						else {speed = Random.Range(zombieMaxSpeed - 0.5f, zombieMaxSpeed + 0.5f);}
					}
				}
				else{speed = 0f;}
			}
			else{speed = 0f;}

			// MoveTowards never passes the target, so a high speed only closes the gap.
			transform.position = Vector3.MoveTowards (transform.position, characterPosition, speed * Time.deltaTime);
			transform.LookAt (characterPosition);
		}
		//ZOMBIE FOLLOW------------- END

		if (gamePlaying && controller.score > 0)
		{
			// This rewrites activateAttack after the chase block with a below-20 test, so at
			// exactly 20 attacks end up enabled although the chase block disabled them.
			if (controller.score < 20) { activateAttack = false; } else { activateAttack = true; }

			// While the player is dead, each frame enables physics, walks the zombie backwards at
			// 1.3 units per second and starts another EatPlayer coroutine; the first one finishes
			// after a second, sets eatPlayerDone and moves control to the next branch.
			if (controller.health <= 0 && !eatPlayerDone) 
			{
				GetComponent<Rigidbody>().isKinematic = false;
				speed2 = 1.3f;

				animator.Play ("Zombie_Walk");
				transform.position -= transform.forward * Time.deltaTime * speed2;
				StartCoroutine (EatPlayer ());
			} else if (eatPlayerDone) {
				speed = 0;
				switch (zDeadRandomNumber) {
					case 1: animator.Play ("Zombie_Walk"); break; 
					case 2: animator.Play ("Zombie_Idle"); break; 
				}
			} else if (attacking) {
				animator.Play ("zombie_attack_01");
			}
			else if (approaching && !attacking) {
				switch (ApproachAnimRandom) {
					case 1: animator.Play ("zombie_attack_00"); break;
					case 2: animator.Play ("Zombie_Walk"); break;
				}
			} else {
				// Resting between approaches: the zombie stands still while playing the walk
				// animation.
				speed = 0;
				animator.Play ("Zombie_Walk");
			}
		}
		else if (controller.score <= 0) 
		{
			// Before scoring starts the zombie walks to the player at 1 unit per second and stops
			// within preGameminDistance.
			if (controller.health > 0 && preGameActivityEnable) {
				if (distance < preGameminDistance) {speed = 0;}
				else { speed = 1;}
				animator.Play ("Zombie_Walk");

				transform.position = Vector3.MoveTowards (transform.position, characterPosition, speed * Time.deltaTime);
				transform.LookAt (characterPosition);

				if (preGameAttackEnable) {activateAttack = true;}
			} else if (controller.health <= 0 && preGameActivityEnable && !gamePlaying && !controller.isDead)  {
				controller.gameOver ();
				controller.PlayGameOverSound();
				controller.isDead = true;
			}
		}

		// Attack runs from a coroutine that resumes after Update, so the damaged flag survives the
		// reset below and shows the full flash colour next frame; then the colour fades toward
		// clear by flashSpeed times deltaTime per frame, about 8% at 60 fps with the default 5.
		if (damaged)
		{
			damageImage.color = flashColour;
		}
		else
		{
			damageImage.color = Color.Lerp (damageImage.color, Color.clear, flashSpeed * Time.deltaTime);
		}

		damaged = false;

		// Rest interval by acceleration: neither flag uses tier 1, accelerate alone tier 2, and
		// accelerate2 tier 3 whatever accelerate is.
		if (!controller.accelerate & !controller.accelerate2) {timeBetweenApproach = timeBetweenApproach1;}
		else if (controller.accelerate & !controller.accelerate2) {timeBetweenApproach = timeBetweenApproach2;}
		else if (controller.accelerate2) {timeBetweenApproach = timeBetweenApproach3;}
	}
		
	#endregion
		
	#region PrivateMethods

	/// <summary>
	/// Marks the eating phase done one second after it starts.
	/// </summary>
	IEnumerator EatPlayer()
	{
		yield return new WaitForSeconds (1f);
		eatPlayerDone = true;
	}

	/// <summary>
	/// Attack timeline: at 0 the cooldown resets and speed matching starts, at 0.2 s the hit lands,
	/// at 0.3 s attacking clears and at 0.4 s speed matching ends; since the cooldown counts from
	/// the start, the next attack can begin at 0.5 s with defaults.
	/// </summary>
	IEnumerator PlayZambieAttackAnimation() {
		timer = 0f;
		attackMaintainSpeed = true;
		yield return new WaitForSeconds (.2f);
		Attack ();
		yield return new WaitForSeconds (.1f);
		attacking = false;
		yield return new WaitForSeconds (.1f);
		attackMaintainSpeed = false;
	}

	/// <summary>
	/// Applies one hit unless the player has a shield or is grown big; in both cases the zombie
	/// slows and the approach intervals are re-rolled.
	/// </summary>
	void Attack()
	{
		if (!controller.haveShield && !controller.growBig) 
		{
			speed = .1f;

			if (GameController.instance.isSoundEffectOn) {
				GameObject pooledObjTongue = PlayerHurtSoundPoolerScript.current.GetPooledObject();
				// An empty pool skips only the sound; the damage and the re-roll below still run.
				if (pooledObjTongue != null) {
					pooledObjTongue.transform.position = transform.position; 
					pooledObjTongue.transform.rotation = transform.rotation;
					pooledObjTongue.SetActive(true);
				}
			}
			// Each hit costs 5 health, and the slider is set to the new value.
			controller.health -= 5;
			controller.healthSlider.value = controller.health;

			damaged = true;

			if (controller.isPlaying) {

				// During play a hit also takes one gold coin: if any remain, the count text
				// updates and smoke and a coin pop at coinPopHeight above the player; otherwise
				// the count is clamped to 0, so 1 coin becomes 0 with no pop and 0 stays 0.
				controller.goldCoinCount = controller.goldCoinCount - 1;

				if (controller.goldCoinCount > 0) {

					controller.goldCoinInGameText.text = controller.goldCoinCount.ToString();

					Vector3 pos = new Vector3 (0f, coinPopHeight, 0f);
					GameObject pooledObjGold = BlackSmokePoolerScript.current.GetPooledObject();
					if (pooledObjGold != null) {
						pooledObjGold.transform.position = controller.transform.position + pos; 
						pooledObjGold.transform.rotation = transform.rotation;
						pooledObjGold.SetActive(true);
					}

					GameObject pooledObjCoin = CoinPoolerScript1.current.GetPooledObject();
					if (pooledObjCoin != null) {
						pooledObjCoin.transform.position = controller.transform.position + pos;
						pooledObjCoin.transform.rotation = transform.rotation;
						pooledObjCoin.SetActive(true);
					}
				}
				else {
					controller.goldCoinCount = 0;
					controller.goldCoinInGameText.text = controller.goldCoinCount.ToString();
				}
			}
		}
		else
		{
			speed = .1f;
		}
			
		// Range(1, 6) gives 1 to 5, mapping to 12, 3, 6, 8 or 10 s; above score 400, 3 s are taken
		// off, so a roll of 2 gives 0 and the next rest ends at once.
		TBARandom3 = Random.Range (1, 6);
		if (TBARandom3 == 1) { timeBetweenApproach3A = 12; }
		else if (TBARandom3 == 2) { timeBetweenApproach3A = 3; }
		else if (TBARandom3 == 3) { timeBetweenApproach3A = 6; }
		else if (TBARandom3 == 4) { timeBetweenApproach3A = 8; }
		else if (TBARandom3 == 5) { timeBetweenApproach3A = 10; }
		if (controller.score > 400) { timeBetweenApproach3 = timeBetweenApproach3A - 3; } else { timeBetweenApproach3 = timeBetweenApproach3A;}

		// Integer ranges exclude the upper bound: with defaults tier 2 becomes 1 or 2 s and tier 1
		// is always 1 s.
		TBARandom2 = Random.Range (1, timeBetweenApproach2A);
		timeBetweenApproach2 = TBARandom2;

		TBARandom1 = Random.Range (1, timeBetweenApproach1A);
		timeBetweenApproach1 = TBARandom1;
	}

	#endregion
}
