/*
 * Drives a boss enemy through a cycle of pursuit, three timed attacks and a short retreat, setting
 * Animator flags and turning to face the hero. Update runs one state per frame from the shared
 * timers attackTimer and cooldownTimer. FixedUpdate moves the body only during the cooldown
 * pursuit and the retreat, using the rangeToHero and heightToHero values that Update stored last.
 * Nothing acts until AGR sets agr and cooldown. Once EnemyStats health reaches zero, dead pays out
 * the rewards, may spawn a trophy and sets oneDead, which stops the state branches and movement.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiantCont : MonoBehaviour {

	//Ярость//
	public bool agr;
	//Скорость//
	public float speed;
	//Изначальная скорость//
	public float startSpeed;
	//лево-право до героя//
	public float rangeToHero;
	//низ-верх до героя//
	public float heightToHero;
	//Анимация поворота//
	private bool rotateReady;
	//Длительность поворота//
	private float rotateTimer;
	//Под вопросом//
	public bool rotateLeft;
	//Время таймера атаки//
	private float attackTimer; 
	//Атаки//
	public bool attack_1, attack_2, attack_3;
	//Подстраховка//
	private bool at_1,at_2;
	//Отступление//
	public bool runBack;
	//Длительность отступления//
	private float runBackDuration;
	//Кулдаун//
	private float cooldownTimer;
	//Длительность кулдауна//
	private float cooldownDuration;
	//Минимальная длительность//
	public float MinCooldownDuration;
	//Максимальная длительность//
	public float MaxCooldownDuration;
	//Вход в кулдаун//
	public bool cooldown;
	//Трофеи//
	public GameObject trophyObject_1,trophyObject_2;
	public GameObject trophyScript_1, trophyScript_2;
	/// <summary>
	/// Percent chance, 0 to 100, that dead spawns a trophy. dead draws an integer from 0 to 100
	/// inclusive and drops when this value is at least the draw, so 100 always drops and 0 drops
	/// only on a draw of 0.
	/// </summary>
	public int chanceToDrop;
	private EnemyStats enStats;
	//Комната//
	private GameObject room;
	/// <summary>
	/// Set at the end of dead; Update, FixedUpdate and rot check it, so the death path runs once
	/// and the body stops acting.
	/// </summary>
	private bool oneDead;
	//Зона боя//
	public GameObject fightZone;
	//ЗВУКИ!!//
	[Header("ЗВУКИ")]
	public AudioClip whoosh;
	public AudioClip smWeapDust;
	public AudioClip bgWeapDust;
	public AudioClip jumpSound;
	public AudioClip rubbing;
	public AudioClip deadSound;

	//Пуск//
	void Start () {
		enStats = GetComponent <EnemyStats>();
		// Trophies spawn under this room's parent; roomUpdate re-reads the same hero link.
		room = enStats.hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1;
		startSpeed = speed;

		//СЛОЖНОСТЬ-КУЛДАУН//
		if (PlayerPrefs.GetInt ("Diff") == 1) {
			// Difficulty 1 stretches both bounds to 130%, so 2 s becomes 2.6 s. Difficulty 3 below
			// cuts them to 50%, so 2 s becomes 1 s. Any other value keeps the Inspector values.
			MinCooldownDuration = (MinCooldownDuration / 100)*130;
			MaxCooldownDuration = (MaxCooldownDuration / 100)*130;
		}
		if (PlayerPrefs.GetInt ("Diff") == 3) {
			MinCooldownDuration = (MinCooldownDuration / 100) * 50;
			MaxCooldownDuration = (MaxCooldownDuration / 100) * 50;
		}

		// The first wait before an attack may start; it is drawn again each time a new state is
		// chosen.
		cooldownDuration = Random.Range(MinCooldownDuration,MaxCooldownDuration);
	}

	//Апдейт//
	void Update () {

		//смерть//
		if(enStats.health<=0 && !oneDead){
			// Runs on the first frame health is zero or below; dead sets oneDead, so it is not
			// called again.
			dead ();
		}
		//атака//
		if (agr && !oneDead) {
			//атакаМелэ//
			if (attack_1) {
					// The three attacks share attackTimer. The Animator flag is raised in the 0.1
					// to 0.5 s window and released together with Idle near the end. Shortly after
					// that, the attack clears itself, enters cooldown and snaps to face the hero.
					attackTimer += Time.deltaTime;
					if (attackTimer>=0.1 && attackTimer<=0.5) {
					GetComponent<Animator> ().SetBool ("Attack_1", true);
					}
				if (attackTimer >= 3) {
					GetComponent<Animator> ().SetBool ("Attack_1", false);
					GetComponent<Animator> ().SetBool ("Idle", true);
				}
				if (attackTimer >= 3.2) {	
						// The timer is reset 0.2 s after the flag was released, so the next state
						// reads attackTimer from zero.
						attackTimer = 0;
						attack_1 = false;
						cooldown = true;
						rot ();
				}
			}
			//атакаМелэ_2//
			if (attack_2) {
				attackTimer += Time.deltaTime;
				if (attackTimer>=0.1 && attackTimer<=0.5) {
					GetComponent<Animator> ().SetBool ("Attack_2", true);
				}
				// Attack_2 is the shortest cycle: its flag is released at 2.75 s and the attack
				// ends at 3 s.
				if (attackTimer >= 2.75) {
					GetComponent<Animator> ().SetBool ("Attack_2", false);
					GetComponent<Animator> ().SetBool ("Idle", true);
				}
				if (attackTimer >= 3) {
					attackTimer = 0;
					attack_2 = false;
					cooldown = true;
					rot ();
				}
			}
			//атакаМелэ_3//
			if (attack_3) {
				attackTimer += Time.deltaTime;
				if (attackTimer>=0.1 && attackTimer<=0.5) {
					GetComponent<Animator> ().SetBool ("Attack_3", true);
				}
				// Attack_3 is the longest cycle: its flag is released at 5.4 s and the attack ends
				// at 5.6 s.
				if (attackTimer >= 5.4) {
					GetComponent<Animator> ().SetBool ("Attack_3", false);
					GetComponent<Animator> ().SetBool ("Idle", true);
				}
				if (attackTimer >= 5.6) {
					attackTimer = 0;
					attack_3 = false;
					cooldown = true;
					rot ();
				}
			}
			//отступление//
			if (runBack) {
				// Every ending state resets attackTimer, so it is still zero on the first retreat
				// frame. The 0.5 to 1.2 s duration is drawn there and kept once the timer grows.
				if (attackTimer <= 0) {
					runBackDuration = Random.Range (0.5f,1.2f);
				}
				// With enStats.earth set, the giant idles, and FixedUpdate also holds it in place.
				if (!enStats.earth) {
					GetComponent<Animator> ().SetBool ("Idle", false);
					GetComponent<Animator> ().SetBool ("Run", true);
				} else {
					GetComponent<Animator> ().SetBool ("Idle", true);
					GetComponent<Animator> ().SetBool ("Run", false);
				}
				// RunType is 1 during the retreat and 0 during the cooldown pursuit.
				GetComponent<Animator> ().SetFloat ("RunType", 1);

				//поворот//
				if (rotateReady) {
					rotateTimer += Time.deltaTime;
					if (rotateTimer > 0.2f) {
						rotateReady = false;
						if (rangeToHero > 0) {
							transform.rotation = Quaternion.Euler (0, 0, 0);
							rotateLeft = false;
						}
						if (rangeToHero < 0) {
							transform.rotation = Quaternion.Euler (0, 180, 0);
							rotateLeft = true;
						}
						rotateTimer = 0;
					}
				}

				// Offsets are hero minus giant: a positive rangeToHero means the hero is to the
				// right, and a positive heightToHero means the hero is above.
				rangeToHero = GetComponent<EnemyStats> ().hero.transform.position.x - transform.position.x;
				heightToHero = GetComponent<EnemyStats> ().hero.transform.position.y - transform.position.y;
				// A turn is queued only when the facing disagrees with the hero's side; an offset
				// of exactly zero neither queues nor flips.
				if (rangeToHero > 0 && rotateLeft && !rotateReady) {
					rotateReady = true;
				}
				if (rangeToHero < 0 && !rotateLeft && !rotateReady) {
					rotateReady = true;
				}
					
				//после отступления//
				attackTimer += Time.deltaTime;
				if (attackTimer >= runBackDuration) {
					// After the retreat, the giant attacks only if the hero is within 25 units
					// horizontally, between -1 and 30 units vertically, and enStats.lightning is
					// false. Otherwise it returns to cooldown; for example, rangeToHero of 30
					// leads to cooldown.
					if (heightToHero > -1 && heightToHero < 30 && !enStats.lightning) {
						if (rangeToHero >= -25 && rangeToHero <= 25) {
							// The integer Random.Range excludes its upper bound, so this picks 1,
							// 2 or 3 evenly, and a retreat is never followed directly by another
							// retreat.
							int attackNum = Random.Range (1, 4);
							if (attackNum == 1) {
								attack_1 = true;
							} else if (attackNum == 2) {
								attack_2 = true;
							} else if (attackNum == 3) {
								attack_3 = true;
							}
							enStats.OpenWound ();
						} else if (rangeToHero < -25 || rangeToHero > 25) {
							cooldown = true;
						}
					} else {
						cooldown = true;
					}

					GetComponent<Animator> ().SetBool ("Run", false);
					GetComponent<Animator> ().SetBool ("Idle", false);
					attackTimer = 0;
					runBack = false;
					rot ();
					// Draws a fresh wait for the cooldown that will follow.
					cooldownDuration = Random.Range (MinCooldownDuration, MaxCooldownDuration);
				}
			}
		}



		//состояние кулдауна//
		if ((cooldown && !oneDead)) {
			// Cooldown is the pursuit state. The giant walks toward the hero until cooldownTimer
			// passes cooldownDuration while the hero is in range, then picks the next state.
			GetComponent<Animator> ().SetFloat ("RunType", 0);
			//поворот//
			if (rotateReady) {
				rotateTimer += Time.deltaTime;
				if (rotateTimer > 0.4f) {
					rotateReady = false;
					if (rangeToHero > 0) {
						transform.rotation = Quaternion.Euler (0, 0, 0);
						rotateLeft = false;
					}
					if (rangeToHero < 0) {
						transform.rotation = Quaternion.Euler (0, 180, 0);
						rotateLeft = true;
					}
					rotateTimer = 0;
				}
			}

			rangeToHero = GetComponent<EnemyStats> ().hero.transform.position.x - transform.position.x;
			heightToHero = GetComponent<EnemyStats> ().hero.transform.position.y - transform.position.y;
			if (rangeToHero > 0 && rotateLeft && !rotateReady) {
				rotateReady = true;
			}
			if (rangeToHero < 0 && !rotateLeft && !rotateReady) {
				rotateReady = true;
			}
			//аниациии передвижения//
			cooldownTimer += Time.deltaTime;
			if (!enStats.earth) {
				// Beyond 15 units horizontally the giant runs. Within 15 units it runs only while
				// the hero is outside the -1 to 30 vertical band, which matches the movement rules
				// in FixedUpdate.
				if (rangeToHero < -15 || rangeToHero > 15) {
					GetComponent<Animator> ().SetBool ("Run", true);
					GetComponent<Animator> ().SetBool ("Idle", false);
				}
				if (rangeToHero >= -15 && rangeToHero <= 15) {
					if (heightToHero < -1 || heightToHero > 30) {
						GetComponent<Animator> ().SetBool ("Run", true);
						GetComponent<Animator> ().SetBool ("Idle", false);
					} else {
						GetComponent<Animator> ().SetBool ("Idle", true);
						GetComponent<Animator> ().SetBool ("Run", false);
					}
				}
			} else {
				GetComponent<Animator> ().SetBool ("Idle", true);
				GetComponent<Animator> ().SetBool ("Run", false);
			}
				

				//переходы состояний атаки//
			if (rangeToHero >= -25 && rangeToHero <= 25 && !enStats.lightning &&
				cooldownTimer >= cooldownDuration && heightToHero > -1 && heightToHero < 30) {
				// cooldownTimer keeps counting while the hero is out of range and is reset only
				// here. For example, with a 2 s wait and 5 s out of range, the choice fires on the
				// first in-range frame. Attacks are allowed within 25 units, but the approach
				// stops at 15.
				int atBehId = Random.Range (1, 5);
				// Values 1 to 4 are equally likely: one of three attacks (each opens a wound) or a
				// retreat.
				if (atBehId == 1) {
					attack_1 = true;
					enStats.OpenWound ();
				} else if (atBehId == 2) {
					attack_2 = true;
					enStats.OpenWound ();
				} else if (atBehId == 3) {
					attack_3 = true;
					enStats.OpenWound ();
				} else if (atBehId == 4) {
					runBack = true;
				}
				// Snaps the facing at once, skipping the delayed turn, so the new state starts
				// facing the hero.
				rot ();
				cooldownDuration = Random.Range(MinCooldownDuration,MaxCooldownDuration);
				cooldown = false;
				cooldownTimer = 0;
				GetComponent<Animator> ().SetBool ("Run", false);
				GetComponent<Animator> ().SetBool ("Idle", false);
			} 
		}
	}

	/// <summary>
	/// Moves along transform.right, which the rotations flip. Positive speed walks toward the
	/// facing side, and the retreat's negated speed walks away from the hero.
	/// </summary>
	void FixedUpdate() {
		//Движение агр//
		if(!oneDead && cooldown && !enStats.earth){
			if (rangeToHero < -15 || rangeToHero > 15) {
				transform.position += transform.right * speed * Time.fixedDeltaTime;
			} 
			if (rangeToHero >= -15 && rangeToHero <= 15) {
				if (heightToHero < -1 || heightToHero > 30) {
					transform.position += transform.right * speed * Time.fixedDeltaTime;
				}
			}
		}
		if (!oneDead && runBack && !enStats.earth) {
			transform.position += transform.right * -speed * Time.fixedDeltaTime;
		}

	}


	//Смерть//
	void dead () {
		// Stores 1 under the enemy's PlayerPrefs key and notifies the fight zone if one is linked.
		PlayerPrefs.SetInt (enStats.enemyKey, 1);
		if (fightZone != null) {
			fightZone.GetComponent<FightZone>().enemyDead();
		}
		agr = false;
		enStats.hero.GetComponent<HeroController>().play(deadSound);
		enStats.hero.GetComponent<HeroController> ().play (enStats.hero.GetComponent<HeroController> ().PunchDamage);
		GetComponent<Animator> ().SetBool ("Idle", false);
		GetComponent<Animator> ().SetBool ("Run", false);
		GetComponent<Animator> ().SetFloat ("RunType", 0);
		GetComponent<Animator> ().SetBool ("Attack_1", false);
		GetComponent<Animator> ().SetBool ("Attack_2", false);
		GetComponent<Animator> ().SetBool ("Attack_3", false);
		enStats.hero.GetComponent<HeroStats> ().kills++;
		// Unlocks the bestiary entry. Russian, Ukrainian and Belarusian system languages get
		// stateText; all other languages get EngStateText.
		enStats.bestiaryButton.GetComponent<EnemyBestiary> ().IsOpen = true;
		enStats.bestiaryButton.interactable = true;
		if (Application.systemLanguage == SystemLanguage.Russian ||
			Application.systemLanguage == SystemLanguage.Ukrainian ||
			Application.systemLanguage == SystemLanguage.Belarusian) {
			enStats.bestiaryButton.GetComponent<EnemyBestiary> ().buttonText.text = enStats.bestiaryButton.GetComponent<EnemyBestiary> ().stateText;
		} else {
			enStats.bestiaryButton.GetComponent<EnemyBestiary> ().buttonText.text = enStats.bestiaryButton.GetComponent<EnemyBestiary> ().EngStateText;
		}
		enStats.hero.GetComponent<HeroStats> ().giveExp (enStats.giveExp);
		int chanceRandom = Random.Range (0, 101);
		if (chanceToDrop >= chanceRandom) {
			// 0 or 1 with equal odds. The chosen trophy spawns 4 units above the giant, receives
			// its itemScript and reveals its bestiary text.
			int trophyDrop = Random.Range (0, 2);
			if (trophyDrop == 0) {
				GameObject Trophy = Instantiate (trophyObject_1, new Vector2 (transform.position.x, transform.position.y + 4), Quaternion.identity, room.transform.parent);
				Trophy.GetComponent<GetEquip> ().itemScript = trophyScript_1; 
				enStats.trophyText_1.GetComponent<EnemyBestiary> ().IsOpen = true;
				if (Application.systemLanguage == SystemLanguage.Russian ||
					Application.systemLanguage == SystemLanguage.Ukrainian ||
					Application.systemLanguage == SystemLanguage.Belarusian) {
					enStats.trophyText_1.text = enStats.trophyText_1.GetComponent<EnemyBestiary> ().stateText;
				} else {
					enStats.trophyText_1.text = enStats.trophyText_1.GetComponent<EnemyBestiary> ().EngStateText;
				}
			} if (trophyDrop == 1) {
				GameObject Trophy = Instantiate (trophyObject_2, new Vector2 (transform.position.x, transform.position.y + 4), Quaternion.identity, room.transform.parent);
				Trophy.GetComponent<GetEquip> ().itemScript = trophyScript_2; 
				enStats.trophyText_2.GetComponent<EnemyBestiary> ().IsOpen = true;
				if (Application.systemLanguage == SystemLanguage.Russian ||
					Application.systemLanguage == SystemLanguage.Ukrainian ||
					Application.systemLanguage == SystemLanguage.Belarusian) {
					enStats.trophyText_2.text = enStats.trophyText_2.GetComponent<EnemyBestiary> ().stateText;
				} else {
					enStats.trophyText_2.text = enStats.trophyText_2.GetComponent<EnemyBestiary> ().EngStateText;
				}
			}
		}
		GetComponent<Animator> ().SetBool ("Dead", true);
		// Set last; the cooldown check later in this Update already sees it.
		oneDead = true;
	}

	//Пробуждение//
	public void AGR(){
		// Only the first call takes effect: it starts the cooldown pursuit and faces the hero
		// immediately.
		if (!agr) {
			agr = true;
			cooldown = true;
			rot ();
		}
	}

	//Поворот-ассистент//
	void rot (){
		// The immediate form of the delayed turn. It refreshes rangeToHero and flips the facing
		// and rotateLeft together; at an offset of zero the facing is kept.
		if (!oneDead) {
			rangeToHero = GetComponent<EnemyStats> ().hero.transform.position.x - transform.position.x;
			if (rangeToHero > 0) {
				transform.rotation = Quaternion.Euler (0, 0, 0);
				rotateLeft = false;
			}
			if (rangeToHero < 0) {
				transform.rotation = Quaternion.Euler (0, 180, 0);
				rotateLeft = true;
			}
		}
	}


	//Звуки------------
	public void whooshSound(){
		// Public sound hooks that play through the hero's HeroController.
		enStats.hero.GetComponent<HeroController> ().play (whoosh);
	}
	public void smallWeapDust(){
		// The dust hooks also call the hero's CameraShake, and the big one passes larger
		// arguments.
		enStats.hero.GetComponent<HeroController> ().CameraShake (0.2f, 1.75f);
		enStats.hero.GetComponent<HeroController> ().play(smWeapDust);
	}
	public void BigWeapDust(){
		enStats.hero.GetComponent<HeroController> ().CameraShake (0.3f, 2.5f);
		enStats.hero.GetComponent<HeroController> ().play(bgWeapDust);
	}
	public void JUMPSOUND(){
		enStats.hero.GetComponent<HeroController> ().play(jumpSound);
	}
	public void RUBBING(){
		enStats.hero.GetComponent<HeroController> ().play(rubbing);
	}
	//--------------

	public void roomUpdate(){
		// Re-reads the hero's current nextRoomObjects link, so later trophies spawn under that
		// room's parent.
		room = enStats.hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1;
	}
}
