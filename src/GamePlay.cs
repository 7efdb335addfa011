/*
 * Runs a boss stage in several steps: an intro dialogue, an optional tutorial, three waves of
 * enemies that the player blocks with a rotating shield, and a boss fight that ends after three
 * palm blasts. Control passes from one step to the next through Invoke and coroutines called by
 * name: Start, GameStartIntro, the dialogue methods, RestOfTheIntro, then TutorialForThisLevel or
 * EnemyWaveSystemRandom, whose level field picks the current stage. Shared state lives in the
 * level, WaveCounter and tutCounter fields, in the GameManager singleton's input and click flags,
 * and in PlayerPrefs, which holds shield and blast stock and the tutorial flags. UI buttons call
 * the public On... and rotate... handlers. Most timed methods cancel their own pending Invoke
 * first, so a repeated call does not leave an extra timer running.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Derives from BaseMenu, and every scene change goes through the MenuManager singleton's menu
/// stack, so restarting pops this menu and pushes a new GamePlayC1_L1 state.
/// </summary>
public class GamePlay : BaseMenu 
{

	/// <summary>
	/// Root of the player's shield. Update spins it, and the code looks up its children ShieldOne
	/// and ShieldTwo by name, so those child names must stay the same.
	/// </summary>
	public GameObject shield;
	/// <summary>
	/// Turn rate for Rotate in degrees per second, scaled by Time.deltaTime. For example, 90 held
	/// for 0.5 s turns the shield 45 degrees whatever the frame rate.
	/// </summary>
	public float m_rotationSpeed;
	/// <summary>
	/// Needs at least five entries, because Start and the pulse coroutines use indices 0 to 4.
	/// </summary>
	public GameObject[] sufiAura;



	/// <summary>
	/// Six reusable spawn slots, indices 0 to 5, to match RandomPosition's range. EnemyCreation
	/// sets up an existing slot again instead of creating a new object, and wave three fires the
	/// mirrored pairs 0/5, 1/4 and 2/3.
	/// </summary>
	public GameObject[] enemyLevelOne;
	public Sprite EnemyLevelOneSprite;
	public Sprite EnemyLevelTwoSprite;
	/// <summary>
	/// These frame arrays are copied element by element into a SpriteAnimation's existing frames
	/// array, so that array must be at least as long as each source.
	/// </summary>
	public Sprite[] EnemyLevelOneSpriteAnimationAttack;
	public Sprite[] EnemyLevelTwoSpriteAnimationAttack;
	public Sprite[] EnemyLevelOneSpriteAnimationHaultOne;
	public Sprite[] EnemyLevelOneSpriteAnimationHaultTwo;
	

	/// <summary>
	/// One value per spawn. A value of 1 selects the level-two look with no halt, and any other
	/// value selects the level-one enemy that halts. Waves one and two read indices 0 to 9 and wave
	/// three reads 0 to 19, so the arrays need at least 10, 10 and 20 entries.
	/// </summary>
	public int[] EnemyWaveOne;
	public int[] EnemyWaveTwo;
	public int[] EnemyWaveThree;
	/// <summary>
	/// Number of spawns made so far in the current stage. In level 4 it counts the minions
	/// launched.
	/// </summary>
	public int WaveCounter;
	/// <summary>
	/// The latest slot chosen, paired with prevPosition so that RandomPosition never picks the same
	/// slot twice in a row. The two D fields do the same for the three diagonal pairs.
	/// </summary>
	public int randomPosition;
	public int prevPosition;
	public int randomPositionD;
	public int prevPositionD;

	/// <summary>
	/// Stage selector for EnemyWaveSystemRandom: 0 to 2 are the enemy waves, 3 is the shield break
	/// and 4 is the minion cycle.
	/// </summary>
	public int level;


	/// <summary>
	/// Life icons. When sufiLife is 2, Start hides entries 3 and 4, and vignetDisapear hides all of
	/// them.
	/// </summary>
	public GameObject[] lifeCount;
	

	public Text coinCollect;
	public GameObject gameOverPopUp;
	public Text gameOverText;


	

	public GameObject eyeOne;
	public GameObject eyeTwo;
	public GameObject LightingHit;
	public Transform lightingEnd;
	public GameObject dementus;
	public GameObject enemyArmy;
	public GameObject dementusDeath;
	
	
	public GameObject heading;
	public GameObject flash;
	public GameObject[] dementusMenion;
	/// <summary>
	/// Lists of minion indices in launch order. randMWave picks one list per cycle, and up to six
	/// entries are read because randomMenion can be 6.
	/// </summary>
	public int[] mWaveOne;
	public int[] mWaveTwo;
	public int[] mWaveThree;
	public int randMWave;


	
	public GameObject buttonLigthing;
	public GameObject buttonPawm;
	public GameObject budhaPalm;
	public int dementusLifeCount;
	public GameObject[] Dementuslife;
	public GameObject dementusDeathParticle;
	/// <summary>
	/// Makes the lightning button's hit particles play only the first time MonsterSumoningOff runs.
	/// </summary>
	public bool oneTime;
	public GameObject vignet;
	public GameObject message;
	public GameObject buttonShield;
	public Text shieldCount;
	public GameObject shieldTwo;
	public Text blastCount;
	public GameObject bg;
	public GameObject buttonNext;


	
	public GameObject BallOfLightining;
	public GameObject blastOfAwakening;
	public Camera mainCamera;
	public GameObject sheildBrokeOne;
	public GameObject sheildBrokeTwo;
	public GameObject buttonLeft;
	public GameObject buttonRight;

	/// <summary>
	/// Number of minions summoned in the current cycle, drawn as Random.Range(3,7), so 3 to 6.
	/// dementusMenion and beamArray need at least six entries.
	/// </summary>
	public int randomMenion;
	public GameObject[] beamArray;

	public GameObject sufiTalk;
	public Text sufiText;
	public GameObject sufiForDialogue;

	public GameObject demonTalk;
	public Text demonText;
	public GameObject demonForDialogue;
	public GameObject cinematics;
	/// <summary>
	/// Index of the next intro line: 0 and 2 are the demon's, 1 is the sufi's, and 3 or more ends
	/// the dialogue.
	/// </summary>
	private int communicationCounter;
	public GameObject skipButton;

	/// <summary>
	/// True means the action is allowed or its tutorial task is already done. TutorialForThisLevel
	/// sets all four to false, and the first matching press sets each one back.
	/// </summary>
	public bool isRightRotate = true;
	public bool isLeftRotate = true;
	public bool isPowerHit = true;
	public bool isShieldOn = true;

	public GameObject tutorialForThisHeading;
	public GameObject buttonPowerHeading;
	public GameObject buttonShieldHeading;
	/// <summary>
	/// Number of tutorial tasks still to do. It starts at 4, and each of the four handlers takes
	/// off 1 only once, when its flag changes from false to true.
	/// </summary>
	public int tutCounter;
	public GameObject info;

	/// <summary>
	/// Turns on the four-task tutorial. Each task finishes when its own handler is pressed for the
	/// first time, and CheckFourAllTutorialTask continues once all four are done. It also starts
	/// the second TweenPosition of enemy slot 1.
	/// </summary>
	public void TutorialForThisLevel()
	{
		isRightRotate = false;
		isLeftRotate = false;
		isPowerHit = false;
		isShieldOn = false;
		tutCounter = 4;
		CancelInvoke("TutorialForThisLevel");
		tutorialForThisHeading.SetActive(true);
		buttonPowerHeading.SetActive(true);
		buttonShieldHeading.SetActive(true);
		enemyLevelOne[1].GetComponents<TweenPosition>()[1].PlayForward();
	}

	public void CheckFourAllTutorialTask()
	{
		Debug.Log ("Tut COunt : " + tutCounter);
		// When the count reaches 0, the tutorial flag is cleared so that RestOfTheIntro skips it
		// on later runs. The wave banner then fades out at 2.5 s and the first spawn follows at
		// 3.2 s.
		if(tutCounter == 0)
		{
			tutorialForThisHeading.SetActive (false);
			PlayerPrefs.SetInt ("GreedTutOne", 0);
			heading.GetComponent<Text>().text = "Tutorial Finish";
			heading.GetComponent<Text>().CrossFadeAlpha(1.0f,1, false);
			Invoke("HeadingOff",1.2f);
			info.GetComponent<Text>().text = "Wave One";
			info.GetComponent<Text>().CrossFadeAlpha(1.0f,1, false);
			Invoke ("OnWaveOff",2.5f);
			Invoke ("EnemyWaveSystemRandom",3.2f);
		}
	}

	public void HeadingOff()
	{
		CancelInvoke("HeadingOff");
		heading.GetComponent<Text>().CrossFadeAlpha(0.0f,0.5f, false);
	}

	

	/// <summary>
	/// Resets the per-run state. The click gates are reopened so the first shield and lightning
	/// presses are accepted, and the boss gets three lives.
	/// </summary>
	void Start () 
	{
		Singleton<GameManager>.Instance.ShieldClick = true;
		Singleton<GameManager>.Instance.BlastClick = true;
		Singleton<SoundManager>.Instance.StopBgs ();
		Singleton<SoundManager>.Instance.StopLopper ();
		Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.bossIntro);

		// A 0.01 s fade to zero alpha hides these texts at once, so later CrossFadeAlpha calls can
		// fade them in.
		eyeOne.GetComponent<Image>().CrossFadeAlpha(0.0f, 0.01f, false);
		eyeTwo.GetComponent<Image>().CrossFadeAlpha(0.0f, 0.01f, false);
		heading.GetComponent<Text>().CrossFadeAlpha(0.0f, 0.01f, false);
		message.GetComponent<Text>().CrossFadeAlpha(0.0f, 0.01f, false);
		info.GetComponent<Text>().CrossFadeAlpha(0.0f, 0.01f, false);
		shield.SetActive(false);
		
		
		buttonPawm.GetComponent<Image>().CrossFadeAlpha(0.0f, 0.01f, false);
		buttonPawm.GetComponent<SpriteButton>().enabled = false;
		buttonPawm.SetActive(false);
		// The shield and lightning buttons stay disabled until RestOfTheIntro turns them on.
		buttonShield.GetComponent<SpriteButton>().enabled = false;
		buttonLigthing.GetComponent<SpriteButton>().enabled = false;

	WaveCounter = 0;
		level = 0;
		prevPosition = 0;
		randomPosition = 0;
		randMWave = 0;
		dementusLifeCount = 3;
		oneTime = true;

		// With 2 lives, aura ring 2 takes the hits and rings 3 and 4 are hidden. With 4 lives,
		// ring 4 takes the hits. Any other value starts no pulse and enables no aura collider
		// here.
		if(Singleton<GameManager>.Instance.sufiLife == 2)
		{
			sufiAura[2].GetComponent<EdgeCollider2D>().enabled = true;
			sufiAura[2].GetComponent<SufiHit>().enabled = true;
			sufiAura[3].SetActive (false);
			sufiAura[4].SetActive (false);
			lifeCount[3].SetActive (false);
			lifeCount[4].SetActive (false);
			StartCoroutine ("SufiAuraThree");
		}
		else if(Singleton<GameManager>.Instance.sufiLife == 4)
		{
			sufiAura[4].GetComponent<EdgeCollider2D>().enabled = true;
			sufiAura[4].GetComponent<SufiHit>().enabled = true;
			StartCoroutine ("SufiAuraFive");
		}
		CoinCollectionCount ();
		SheildCount ();
		LightCount ();
		StartCoroutine ("GameStartIntro");
	}

	/// <summary>
	/// Intro timeline: the heading appears at 1.5 s, the boss and army move in at 2.5 s, the camera
	/// shakes at 3.5 s, and the dialogue starts at 6 s.
	/// </summary>
	IEnumerator GameStartIntro()
	{
		yield return new WaitForSeconds (1.5f);
		heading.GetComponent<Text>().text = "Greed";
		heading.GetComponent<Text>().CrossFadeAlpha(0.7f, 0.8f, false);
		Invoke("HeadingOff",1.2f);
		yield return new WaitForSeconds (1);
		dementus.GetComponent<TweenPosition>().PlayForward();
		enemyArmy.GetComponent<TweenPosition>().PlayForward();
		yield return new WaitForSeconds (1);
		Singleton<GameManager>.Instance.cameraShakeScript.shakeDuration = 4;
		yield return new WaitForSeconds (2.5f);
		DemonAndSufiCommunication ();
	}

	/// <summary>
	/// Reached either when the dialogue finishes or when Skip is pressed, and opens the fight. The
	/// flash, shield and music run over about 4.5 s before the controls are turned on.
	/// </summary>
	IEnumerator RestOfTheIntro()
	{
		cinematics.SetActive (false);
		skipButton.SetActive (false);
		yield return new WaitForSeconds (2f);
		flash.SetActive (true);
		shield.SetActive(true);
		dementus.GetComponent<TweenPosition>().PlayReverse();
		yield return new WaitForSeconds (0.5f);
		flash.GetComponent<Image>().CrossFadeAlpha(0.0f, 1, false);
		enemyArmy.SetActive(false);
		yield return new WaitForSeconds (2);
		Singleton<SoundManager>.Instance.StopBgs ();
		Singleton<SoundManager>.Instance.StopLopper ();
		Singleton<SoundManager>.Instance.PlayBackGround (1);
		buttonShield.GetComponent<SpriteButton>().enabled = true;
		buttonLigthing.GetComponent<SpriteButton>().enabled = true;
		// GetInt returns 0 for a missing key, so only a stored 1 runs the tutorial. A fresh
		// install goes straight to the waves unless something else has set the key to 1.
		if(PlayerPrefs.GetInt("GreedTutOne") == 1)
			Invoke("TutorialForThisLevel",0.2f);
		else
			Invoke("EnemyWaveSystemRandom",0.2f);
	}

	/// <summary>
	/// Skip handler. It cancels both pending dialogue-off calls first; otherwise a late one would
	/// raise communicationCounter, reopen the cinematics and could start RestOfTheIntro a second
	/// time.
	/// </summary>
	public void SkillTutorial()
	{
		CancelInvoke ("DemonDialogueOff");
		CancelInvoke ("SufiDialogueOff");
		cinematics.SetActive (false);
		skipButton.SetActive (false);
		sufiForDialogue.SetActive (false);
		demonForDialogue.SetActive (false);
		Singleton<SoundManager>.Instance.StopLopper ();
		Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.skipEndingIntro);
		StartCoroutine ("RestOfTheIntro");
	}

	/// <summary>
	/// Each line schedules its own ...DialogueOff call, which adds 1 to communicationCounter and
	/// calls this method again. The lines therefore run one after another, demon lines for 8 s and
	/// the sufi line for 7.5 s, before RestOfTheIntro takes over.
	/// </summary>
	public void DemonAndSufiCommunication()
	{
		cinematics.SetActive (true);
		skipButton.SetActive (true);

		if(communicationCounter == 0)
		{
			DemonDialogue ("As long as greed is stronger than compassion, there will always be  suffering.");
		}
		else if(communicationCounter == 1)
		{
			SufiDialogue ("You will find my compassion stronger than your being.");
		}
		else if(communicationCounter == 2)
		{
			DemonDialogue ("Ha Ha Ha! Lets put it to Test !");
		}
		else
			StartCoroutine ("RestOfTheIntro");

	}

	public void DemonDialogue(string text)
	{
		// The demon plays this tween forward and the sufi plays it in reverse, which moves the
		// cinematics panel between the speakers' two positions. TweenScale index 0 pops a bubble
		// in and index 1 pops it out.
		cinematics.GetComponent<TweenPosition> ().PlayForward ();
		Debug.Log ("communicationCounter : " + communicationCounter );
		demonTalk.GetComponents<TweenScale>()[0].ResetAndPlay();
		demonText.text = string.Empty;
		demonText.text = text;
		Invoke ("DemonDialogueOff",8);
	}

	public void DemonDialogueOff()
	{
		CancelInvoke ("DemonDialogueOff");
		demonTalk.GetComponents<TweenScale>()[1].ResetAndPlay();
		demonForDialogue.SetActive (false);
		communicationCounter +=1;
		DemonAndSufiCommunication ();
	}

	public void SufiDialogue(string text)
	{
		cinematics.GetComponent<TweenPosition> ().PlayReverse ();
		Debug.Log ("communicationCounter : " + communicationCounter );
		sufiTalk.GetComponents<TweenScale>()[0].ResetAndPlay();
		sufiText.text = string.Empty;
		sufiText.text = text;
		Invoke("SufiDialogueOff" , 7.5f);
	}

	public void SufiDialogueOff()
	{
		CancelInvoke ("SufiDialogueOff");
		sufiTalk.GetComponents<TweenScale>()[1].ResetAndPlay();
		sufiForDialogue.SetActive (false);
		communicationCounter +=1;
		DemonAndSufiCommunication ();
	}

	// Update is called once per frame
	void Update () 
	{
		// Left is checked first, so if both flags are set the shield turns left. The flags stay
		// set from the button-down handler until the matching button-up handler clears them.
		if (Singleton<GameManager>.Instance.isLeft) {
			shield.transform.Rotate (-Vector3.forward * m_rotationSpeed * Time.deltaTime);
		} else if (Singleton<GameManager>.Instance.isRight) {
			shield.transform.Rotate (Vector3.forward * m_rotationSpeed * Time.deltaTime);
		}
	}


	/// <summary>
	/// While the tutorial is running, the first left press completes one task and hides the child
	/// named RightGrid. Later presses only rotate the shield.
	/// </summary>
	public void rotateLeftDown()
	{
		if(!isLeftRotate)
		{
			isLeftRotate = true;
			tutCounter -= 1;
			tutorialForThisHeading.transform.Find("RightGrid").gameObject.SetActive (false);
			CheckFourAllTutorialTask ();
		}
		Singleton<GameManager>.Instance.isLeft = true;
	}

	/// <summary>
	/// Mirror of rotateLeftDown. The first right press during the tutorial hides the child named
	/// LeftGrid.
	/// </summary>
	public void rotateRightDown()
	{
		if(!isRightRotate)
		{
			isRightRotate = true;
			tutCounter -= 1;
			tutorialForThisHeading.transform.Find("LeftGrid").gameObject.SetActive (false);
			CheckFourAllTutorialTask ();
		}
		Singleton<GameManager>.Instance.isRight = true;
	}
	public void rotateLeftUp()
	{
		Singleton<GameManager>.Instance.isLeft = false; 

	}
	public void rotateRightUp()
	{
		Singleton<GameManager>.Instance.isRight = false; 

	}

	/// <summary>
	/// Fades rings 2, 1 and 0 in, then out, in 0.5 s steps, for a 3.5 s cycle. It then starts
	/// itself again by name, so it runs until it is stopped or this object is disabled.
	/// </summary>
	IEnumerator SufiAuraThree()
	{
		yield return new WaitForSeconds (0.5f);
		sufiAura[2].GetComponent<TweenAlpha>().PlayForward ();
		yield return new WaitForSeconds (0.5f);
		sufiAura[1].GetComponent<TweenAlpha>().PlayForward ();
		yield return new WaitForSeconds (0.5f);
		sufiAura[0].GetComponent<TweenAlpha>().PlayForward ();
		yield return new WaitForSeconds (0.5f);
		sufiAura[2].GetComponent<TweenAlpha>().PlayReverse ();
		yield return new WaitForSeconds (0.5f);
		sufiAura[1].GetComponent<TweenAlpha>().PlayReverse ();
		yield return new WaitForSeconds (0.5f);
		sufiAura[0].GetComponent<TweenAlpha>().PlayReverse ();
		yield return new WaitForSeconds (0.5f);
		 StartCoroutine ("SufiAuraThree");
	}
	/// <summary>
	/// Same pulse over five rings, 2 to 0 replaced by 4 to 0, which makes a 5.5 s cycle.
	/// </summary>
	IEnumerator SufiAuraFive()
	{
		yield return new WaitForSeconds (0.5f);
		sufiAura[4].GetComponent<TweenAlpha>().PlayForward ();
		yield return new WaitForSeconds (0.5f);
		sufiAura[3].GetComponent<TweenAlpha>().PlayForward ();
		yield return new WaitForSeconds (0.5f);
		sufiAura[2].GetComponent<TweenAlpha>().PlayForward ();
		yield return new WaitForSeconds (0.5f);
		sufiAura[1].GetComponent<TweenAlpha>().PlayForward ();
		yield return new WaitForSeconds (0.5f);
		sufiAura[0].GetComponent<TweenAlpha>().PlayForward ();
		yield return new WaitForSeconds (0.5f);
		sufiAura[4].GetComponent<TweenAlpha>().PlayReverse ();
		yield return new WaitForSeconds (0.5f);
		sufiAura[3].GetComponent<TweenAlpha>().PlayReverse ();
		yield return new WaitForSeconds (0.5f);
		sufiAura[2].GetComponent<TweenAlpha>().PlayReverse ();
		yield return new WaitForSeconds (0.5f);
		sufiAura[1].GetComponent<TweenAlpha>().PlayReverse ();
		yield return new WaitForSeconds (0.5f);
		sufiAura[0].GetComponent<TweenAlpha>().PlayReverse ();
		yield return new WaitForSeconds (0.5f);
		StartCoroutine ("SufiAuraFive");
	}

	/// <summary>
	/// Sets up a pooled enemy slot for a new spawn. SpriteAnimation index 0 is the attack
	/// animation, 1 is the first halt animation and 2 is the second. TweenPosition index 0 is the
	/// level-two approach, 1 is the level-one approach and 2 is the move after the halt.
	/// </summary>
	public void EnemyCreation(GameObject enemy , int spawnlevel)
	{
		for(int i = 0 ; i < EnemyLevelOneSpriteAnimationHaultOne.Length ; i++)
		{
			enemy.GetComponents<SpriteAnimation>()[1].frames[i] = EnemyLevelOneSpriteAnimationHaultOne[i];
		}
		if(spawnlevel == 1)
		{
			for(int i = 0 ; i < EnemyLevelTwoSpriteAnimationAttack.Length ; i++)
			{
				enemy.GetComponents<SpriteAnimation>()[0].frames[i] = EnemyLevelTwoSpriteAnimationAttack[i];
			}

			enemy.GetComponent<SpriteRenderer>().sprite = EnemyLevelTwoSprite;
			// Random.Range with ints excludes the upper bound, so rand is 0, 1 or 2 and picks one
			// of the DataProvider start points.
			int rand  = Random.Range(0,3);

			if(rand == 0)
			{
				enemy.GetComponents<TweenPosition>()[0].from = enemy.GetComponent<DataProvider>().one;
				enemy.GetComponents<TweenPosition>()[0].ResetToBeginning();
				enemy.GetComponents<TweenPosition>()[0].PlayForward();

			}
			else if(rand == 1)
			{
				enemy.GetComponents<TweenPosition>()[0].from = enemy.GetComponent<DataProvider>().two;
				enemy.GetComponents<TweenPosition>()[0].ResetToBeginning();
				enemy.GetComponents<TweenPosition>()[0].PlayForward();
			}
			else
			{
				enemy.GetComponents<TweenPosition>()[0].from = enemy.GetComponent<DataProvider>().three;
				enemy.GetComponents<TweenPosition>()[0].ResetToBeginning();
				enemy.GetComponents<TweenPosition>()[0].PlayForward();
			}
			// Undoes what Reset did on the last hit: the collider is turned back on and the fade
			// is rewound so the enemy is visible again.
			enemy.GetComponent<TweenAlpha>().ResetToBeginning();
			enemy.GetComponent<BoxCollider2D>().enabled = true;
			enemy.GetComponents<SpriteAnimation>()[0].ResetToBeginning();
			enemy.GetComponents<SpriteAnimation>()[0].enabled = true;
			enemy.GetComponents<SpriteAnimation>()[1].enabled = false;
			enemy.GetComponents<SpriteAnimation>()[1].ResetToBeginning();
			enemy.GetComponents<SpriteAnimation>()[2].enabled = false;
			enemy.GetComponents<SpriteAnimation>()[2].ResetToBeginning();
			enemy.transform.Find("hit").gameObject.GetComponent<ParticleSystem>().Stop();
		}
		else
		{
			for(int i = 0 ; i < EnemyLevelOneSpriteAnimationAttack.Length ; i++)
			{
				enemy.GetComponents<SpriteAnimation>()[0].frames[i] = EnemyLevelOneSpriteAnimationAttack[i];
			}
			enemy.GetComponent<SpriteRenderer>().sprite = EnemyLevelOneSprite;
			int rand  = Random.Range(0,3);
			if(rand == 0)
			{
				enemy.GetComponents<TweenPosition>()[1].from = enemy.GetComponent<DataProvider>().one;
				enemy.GetComponents<TweenPosition>()[1].ResetToBeginning();
				enemy.GetComponents<TweenPosition>()[1].PlayForward();
				
			}
			else if(rand == 1)
			{
				enemy.GetComponents<TweenPosition>()[1].from = enemy.GetComponent<DataProvider>().two;
				enemy.GetComponents<TweenPosition>()[1].ResetToBeginning();
				enemy.GetComponents<TweenPosition>()[1].PlayForward();
			}
			else
			{
				enemy.GetComponents<TweenPosition>()[1].from = enemy.GetComponent<DataProvider>().three;
				enemy.GetComponents<TweenPosition>()[1].ResetToBeginning();
				enemy.GetComponents<TweenPosition>()[1].PlayForward();
			}
			enemy.GetComponent<TweenAlpha>().ResetToBeginning();
			enemy.GetComponent<BoxCollider2D>().enabled = true;
			enemy.GetComponents<SpriteAnimation>()[0].ResetToBeginning();
			enemy.GetComponents<SpriteAnimation>()[0].enabled = true;
			enemy.GetComponents<SpriteAnimation>()[1].enabled = false;
			enemy.GetComponents<SpriteAnimation>()[1].ResetToBeginning();
			enemy.GetComponents<SpriteAnimation>()[2].enabled = false;
			enemy.GetComponents<SpriteAnimation>()[2].ResetToBeginning();
			enemy.transform.Find("hit").gameObject.GetComponent<ParticleSystem>().Stop();
			// Only level-one enemies halt. Level-two enemies keep their attack animation and
			// tween.
			StartCoroutine(EnemyHitHaultForSomeTime(enemy));



		}

	}
	/// <summary>
	/// Timeline after a spawn: at 1 s the attack animation gives way to halt animation 1, at 2 s
	/// halt animation 2 also runs, and at 3.5 s halt animation 2 stops. TweenPosition 2 then starts
	/// from wherever the enemy stands, and the attack animation resumes.
	/// </summary>
	IEnumerator EnemyHitHaultForSomeTime(GameObject enemy)
	{
		yield return new WaitForSeconds (1);
		enemy.GetComponents<SpriteAnimation>()[0].enabled = false;
		enemy.GetComponents<SpriteAnimation>()[1].enabled = true;
		yield return new WaitForSeconds (1.0f);
		enemy.GetComponents<SpriteAnimation>()[2].enabled = true;
		yield return new WaitForSeconds (1.5f);
		enemy.GetComponents<SpriteAnimation>()[2].enabled = false;
		enemy.GetComponents<TweenPosition>()[2].from = enemy.transform.localPosition;
		enemy.GetComponents<TweenPosition>()[2].ResetAndPlay();
		enemy.GetComponents<SpriteAnimation>()[0].enabled = true;
	}

	public void OnWaveOff()
	{
		CancelInvoke("OnWaveOff");
		info.GetComponent<Text>().CrossFadeAlpha(0.0f,1, false);
	}

	/// <summary>
	/// Stage machine driven by level. Each step either spawns and schedules itself 2.5 s later, or
	/// moves to the next stage.
	/// </summary>
	public void EnemyWaveSystemRandom()
	{
		// Cancelling first drops any other pending call to this method, so after each run only the
		// calls it schedules itself are pending.
		CancelInvoke("EnemyWaveSystemRandom");
		if(level == 0)
		{
			// WaveCounter runs 0 to 9, giving 10 spawns 2.5 s apart. The tenth call switches
			// stages and shows the next banner.
			if(WaveCounter != 10)
			{
				randomPosition = RandomPosition (randomPosition);
				EnemyCreation(enemyLevelOne[randomPosition] , EnemyWaveOne[WaveCounter]);
				WaveCounter +=1 ;
				Invoke("EnemyWaveSystemRandom",2.5f);
			}
			else
			{
				CancelInvoke("EnemyWaveSystemRandom");
				level = 1;
				WaveCounter = 0 ;
				info.GetComponent<Text>().text = "Wave Two";
				info.GetComponent<Text>().CrossFadeAlpha(1.0f,1, false);
				Invoke ("OnWaveOff",2.5f);
				Invoke ("EnemyWaveSystemRandom",3.5f);

			}
		}
		else if(level == 1)
		{
			if(WaveCounter != 10)
			{
				randomPosition = RandomPosition (randomPosition);
				EnemyCreation(enemyLevelOne[randomPosition] , EnemyWaveTwo[WaveCounter]);
				WaveCounter +=1 ;
				Invoke("EnemyWaveSystemRandom",2.5f);
			}
			else
			{
				CancelInvoke("EnemyWaveSystemRandom");
				level = 2;
				WaveCounter = 0 ;
				// Resetting the diagonal tracker to 0/0 makes the first RandomPositionDiagonal
				// call in wave three always pick a new value.
				prevPositionD = 0;
				randomPositionD = 0;

				info.GetComponent<Text>().text = "Wave Three";
				info.GetComponent<Text>().CrossFadeAlpha(1.0f,1, false);
				Invoke ("OnWaveOff",2.5f);
				Invoke("EnemyWaveSystemRandom",2.5f);
			}
		}
		else if(level == 2)
		{
			// Twenty steps, each spawning a mirrored pair. For example, randomPositionD 1 fires
			// slots 1 and 4 with the same EnemyWaveThree value.
			if(WaveCounter != 20)
			{
				randomPositionD = RandomPositionDiagonal (randomPositionD);

				if(randomPositionD == 0)
				{
					EnemyCreation(enemyLevelOne[0] , EnemyWaveThree[WaveCounter]);
					Invoke("EnemyWaveSystemRandom",2.5f);
					EnemyCreation(enemyLevelOne[5] , EnemyWaveThree[WaveCounter]);
					Invoke("EnemyWaveSystemRandom",2.5f);
				}
				if(randomPositionD == 1)
				{
					EnemyCreation(enemyLevelOne[1] , EnemyWaveThree[WaveCounter]);
					Invoke("EnemyWaveSystemRandom",2.5f);
					EnemyCreation(enemyLevelOne[4] , EnemyWaveThree[WaveCounter]);
					Invoke("EnemyWaveSystemRandom",2.5f);
				}
				if(randomPositionD == 2)
				{
					EnemyCreation(enemyLevelOne[2] , EnemyWaveThree[WaveCounter]);
					Invoke("EnemyWaveSystemRandom",2.5f);
					EnemyCreation(enemyLevelOne[3] , EnemyWaveThree[WaveCounter]);
					Invoke("EnemyWaveSystemRandom",2.5f);
				}


				WaveCounter +=1 ;
			}
			else
			{
				CancelInvoke("EnemyWaveSystemRandom");
				level = 3;	
				WaveCounter = 0 ;
				
				info.GetComponent<Text>().text = "Wave Four";
				info.GetComponent<Text>().CrossFadeAlpha(1.0f,1, false);
				Invoke ("OnWaveOff",2.5f);
				Invoke("EnemyWaveSystemRandom",2.5f);
			}
		}
		else if(level == 3)
		{
			// Level 3 does not schedule itself again. It stops rotation input, hides the rotate
			// buttons and hands off to MonsterBreakingShield, and from there ShieldBreak takes
			// over.
			Singleton<GameManager>.Instance.isLeft = false;
			Singleton<GameManager>.Instance.isRight = false;
			buttonLeft.SetActive (false);
			buttonRight.SetActive (false);
			WaveCounter = 0;
			shield.GetComponent<TweenRotation>().PlayForward();
			dementus.GetComponent<TweenPosition>().PlayForward();
			Invoke("MonsterBreakingShield",1.0f);
		}
		else if(level == 4)
		{
			Debug.Log ("WaveCounter: " + WaveCounter);
			Debug.Log ("randomMenion: " + randomMenion);

			// One minion from the chosen list is launched every 2.5 s until WaveCounter reaches
			// randomMenion. For example, with randomMenion 4, calls 0 to 3 launch four minions and
			// the fifth call shows the palm button. If the palm is not pressed within 4 s,
			// ResetMonsterAndMinions starts a new summon.
			if(randMWave == 0)
			{
				if(WaveCounter != randomMenion)
				{
					dementusMenion[mWaveOne[WaveCounter]].GetComponent<TweenPosition>().PlayForward();
					dementusMenion[mWaveOne[WaveCounter]].transform.Find ("shine").gameObject.SetActive (true);
					WaveCounter +=1;
					level = 4;
					Invoke("EnemyWaveSystemRandom",2.5f);
				}
				else
				{
					Debug.Log ("I am reach here ... Now wow");
					buttonPawm.SetActive (true);
					buttonPawm.GetComponent<SpriteButton>().enabled = true;
					SmokeyRingAppear ();
					buttonPawm.GetComponent<Image>().CrossFadeAlpha(1.0f, 1, false);
					Invoke("ResetMonsterAndMinions" , 4);




				}
			}
			else if(randMWave == 1)
			{
				if(WaveCounter != randomMenion)
				{
					dementusMenion[mWaveTwo[WaveCounter]].GetComponent<TweenPosition>().PlayForward();
					dementusMenion[mWaveTwo[WaveCounter]].transform.Find ("shine").gameObject.SetActive (true);
					WaveCounter +=1;
					level = 4;
					Invoke("EnemyWaveSystemRandom",2.5f);
				}
				else
				{
					Debug.Log ("I am reach here ... Now wow");
					buttonPawm.SetActive(true);
					buttonPawm.GetComponent<SpriteButton>().enabled = true;
					SmokeyRingAppear ();
					buttonPawm.GetComponent<Image>().CrossFadeAlpha(1.0f, 1, false);
					Invoke("ResetMonsterAndMinions" , 4);


				}
			}
			else if(randMWave == 2)
			{
				if(WaveCounter != randomMenion)
				{
					dementusMenion[mWaveThree[WaveCounter]].GetComponent<TweenPosition>().PlayForward();
					dementusMenion[mWaveThree[WaveCounter]].transform.Find ("shine").gameObject.SetActive (true);
					WaveCounter +=1;
					level = 4;
					Invoke("EnemyWaveSystemRandom",2.5f);
				}
				else
				{
					Debug.Log ("I am reach here ... Now wow");
					buttonPawm.SetActive (true);
					buttonPawm.GetComponent<SpriteButton>().enabled = true;
					SmokeyRingAppear ();
					buttonPawm.GetComponent<Image>().CrossFadeAlpha(1.0f, 1, false);
					Invoke("ResetMonsterAndMinions" , 4);
					
				}

			}
		}


	}

	/// <summary>
	/// The boss beam plays over the shield with a 2.5 s shake, and ShieldBreak follows 2.8 s later.
	/// </summary>
	public void MonsterBreakingShield()
	{
		dementus.transform.Find ("BeamShield").gameObject.SetActive (true);
		Singleton<GameManager>.Instance.cameraShakeScript.shakeDuration = 2.5f;
		Singleton<SoundManager>.Instance.PlayOneShots (Singleton<SoundManager>.Instance.sheildBroken );
		Invoke ("ShieldBreak",2.8f);
	}

	/// <summary>
	/// Hides the ShieldOne sprite and shows its two break animations. OnSheildButtonPress reverses
	/// these three changes.
	/// </summary>
	public void ShieldBreak()
	{
		CancelInvoke ("ShieldBreak");
		dementus.transform.Find ("BeamShield").gameObject.SetActive (false);
		shield.transform.Find ("ShieldOne").gameObject.GetComponent<SpriteRenderer>().enabled = false;
		shield.transform.Find ("ShieldOne").transform.Find ("animationOne").gameObject.SetActive (true);
		shield.transform.Find ("ShieldOne").transform.Find ("animationTwo").gameObject.SetActive (true);

		// A stored 1 for GreedTutTwo runs the single-minion boss tutorial first. Any other value
		// goes straight to the summon.
		if(PlayerPrefs.GetInt("GreedTutTwo") ==1)
		Invoke("BossEnemyTutorial",1.5f);
		else
			Invoke("SpawnMinionByMonster",1.5f);
	}

	/// <summary>
	/// Tutorial summon: only minion 3 and beam 3 appear, and BeamSix is hidden. DementusMinion
	/// makes that minion clickable 2.5 s later, and OnMinionPress then starts the real summon.
	/// </summary>
	public void BossEnemyTutorial()
	{
		CancelInvoke ("BossEnemyTutorial");
		buttonPawm.GetComponent<SpriteButton>().enabled = false;
		dementus.transform.Find ("BeamParticals").gameObject.transform.Find ("BeamSix").gameObject.SetActive (false);
		dementus.transform.Find ("BeamParticals").gameObject.SetActive (true);
		for(int i = 0 ; i < beamArray.Length ; i++)
		{
			beamArray[i].SetActive (false);
		}
		Singleton<GameManager>.Instance.cameraShakeScript.shakeDuration = 2;
		beamArray[3].SetActive(true);
		dementusMenion[3].GetComponent<TweenAlpha>().PlayForward();
		Invoke ("DementusMinion",2.5f);
	}

	public void DementusMinion()
	{
		CancelInvoke ("DementusMinion");
		dementus.transform.Find ("BeamParticals").gameObject.SetActive (false);
		dementusMenion[3].transform.Find ("shine").gameObject.SetActive (true);
		dementusMenion[3].GetComponent<BoxCollider2D>().enabled = true;
		dementusMenion[3].transform.Find ("Heading").gameObject.SetActive (true);
	}

	/// <summary>
	/// Starts the boss phase. The shield is removed and the lightning button is turned off, and 3
	/// to 6 minions, indices 0 to n-1, fade in with their beams. MonsterSumoningOff starts the
	/// launch cycle 2 s later.
	/// </summary>
	public void SpawnMinionByMonster()
	{
		SmokeyRingAppear ();
		CancelInvoke("SpawnMinionByMonster");
		shield.SetActive(false);
		buttonLigthing.GetComponent<SpriteButton>().enabled = false;
		dementus.transform.Find ("BeamParticals").gameObject.SetActive (true);
		for(int i = 0 ; i < beamArray.Length ; i++)
		{
			beamArray[i].SetActive (false);
		}
		Singleton<GameManager>.Instance.cameraShakeScript.shakeDuration = 2;
		randomMenion = Random.Range (3,7);
		Debug.Log ("Random Menion : " + randomMenion);
		for (int i = 0 ; i < randomMenion ; i++)
		{
			dementusMenion[i].GetComponent<TweenAlpha>().PlayForward();
			beamArray[i].SetActive(true);
		}
		Invoke("MonsterSumoningOff",2);


	}
	/// <summary>
	/// Rerolls in 0 to 5 until the value differs from prevPosition, then stores it. The caller
	/// passes in the previous result, so every call rerolls at least once, and a spawn never reuses
	/// the last slot. Each reroll repeats the last slot with probability 1/6, so the recursion
	/// stays shallow.
	/// </summary>
	public int RandomPosition(int randomPosition)
	{
		if(prevPosition == randomPosition)
		{
			randomPosition = Random.Range(0,6);
			return RandomPosition(randomPosition);	
		}
		else
		{
			prevPosition = randomPosition;
			return randomPosition;
		}

	}

	/// <summary>
	/// Same rule over 0 to 2, so a diagonal pair never repeats twice in a row. Each reroll repeats
	/// with probability 1/3.
	/// </summary>
	public int RandomPositionDiagonal(int randomPositionD)
	{
		if(prevPositionD == randomPositionD)
		{
			randomPositionD = Random.Range(0,3);
			return RandomPositionDiagonal(randomPositionD);	
		}
		else
		{
			prevPositionD = randomPositionD;
			return randomPositionD;
		}
	}

	/// <summary>
	/// CancelInvoke with no arguments removes every pending Invoke on this component: waves,
	/// dialogue and boss timers. Coroutines started with StartCoroutine are not affected by it.
	/// </summary>
	public void StopAllEnemies()
	{
		for(int i = 0 ; i < enemyLevelOne.Length ; i++)
		{
			enemyLevelOne[i].SetActive(false);
		}
		CancelInvoke();
	}

	public void CoinCollectionCount()
	{
		coinCollect.text = "-" + PlayerPrefs.GetInt("score");
	}

	/// <summary>
	/// Every second game over, counted by adCount in GameManager, resets the count to 0 and shows
	/// an interstitial ad. For example, counts go 1 (no ad), then 2 (ad, reset to 0).
	/// </summary>
	public void GameOverPopUp()
	{
		Singleton<SoundManager>.Instance.StopBgs();
		Singleton<SoundManager>.Instance.StopLopper ();
		Singleton<SoundManager>.Instance.PlayOneShots (Singleton<SoundManager>.Instance.greedPrevail );
		dementus.transform.Find("Minions").gameObject.SetActive (false);
		mainCamera.GetComponent<RippleEffect>().enabled = false;
		gameOverText.text = string.Empty + PlayerPrefs.GetInt("score");
		gameOverPopUp.SetActive(true);
		shield.SetActive(false);
		Singleton<GameManager>.Instance.sufiLifeOneTime = true;
		Singleton<GameManager>.Instance.adCount +=1;
		if(Singleton<GameManager>.Instance.adCount == 2)
		{
			Singleton<GameManager>.Instance.adCount = 0;
			AdManager.Instance.ShowInterstitial ();
		}
	}

	/// <summary>
	/// The home, restart and shop handlers all set sufiLife back to 2, so the next Start takes the
	/// two-life branch.
	/// </summary>
	public void OnHomeButtonPress()
	{
		Singleton<GameManager>.Instance.sufiLife = 2;
		Singleton<MenuManager>.Instance.PopMenuToState(GameManager.GameState.StartScene);
	}
	public void OnRestartButtonPress()
	{
		Singleton<GameManager>.Instance.sufiLife = 2;
		Singleton<MenuManager>.Instance.PopMenu();
		Singleton<MenuManager>.Instance.PushMenu (GameManager.GameState.GamePlayC1_L1);
	}

	public void OnShopButtonPress()
	{
		Singleton<GameManager>.Instance.sufiLife = 2;
		Singleton<GameManager>.Instance.StoreOrShop = 1;
		Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.Store);
	}

	/// <summary>
	/// BlastClick is cleared on entry, and in this file only Start sets it back to true, so later
	/// presses are ignored. That includes a press with no stock: it clears the gate even though
	/// nothing fires.
	/// </summary>
	public void OnLightingButtonPress()
	{
		if(Singleton<GameManager>.Instance.BlastClick)
		{
		Singleton<GameManager>.Instance.BlastClick = false;
		// Normal path: takes one blast from the PlayerPrefs stock and puts the lightning end point
		// at the LightningStart child before showing the strike.
		if(PlayerPrefs.GetInt("blast") != 0 && isPowerHit)
		{

			PlayerPrefs.SetInt("blast" , PlayerPrefs.GetInt("blast") - 1);
			blastCount.text = string.Empty + PlayerPrefs.GetInt("blast");
			lightingEnd.localPosition = LightingHit.transform.Find("LightningStart").gameObject.transform.localPosition;
			LightingHit.SetActive(true);
			Singleton<GameManager>.Instance.isLightingButtonPress = true;
			Singleton<SoundManager>.Instance.RandomSparkPlay();
		}
		else if(!isPowerHit)
		{
						lightingEnd.localPosition = LightingHit.transform.Find("LightningStart").gameObject.transform.localPosition;
						LightingHit.SetActive (true);
						Singleton<GameManager>.Instance.isLightingButtonPress = true;
						Singleton<SoundManager>.Instance.RandomSparkPlay();
						isPowerHit = true;
						tutCounter -=1;
						buttonPowerHeading.SetActive(false);
						CheckFourAllTutorialTask ();
		}
		}
	}

	public void LightCount()
	{
		blastCount.text = string.Empty + PlayerPrefs.GetInt("blast");
	}

	/// <summary>
	/// Ends a summon. The lightning button fades out for the boss phase, one of the three minion
	/// lists is picked, and level 4 is started with WaveCounter 0. The minion colliders are turned
	/// on so the launched minions can be pressed.
	/// </summary>
	public void MonsterSumoningOff()
	{
		CancelInvoke("MonsterSumoningOff");

		buttonLigthing.GetComponent<Image>().CrossFadeAlpha(0f , 1.0f , false);
		buttonLigthing.transform.Find("text").gameObject.SetActive (false);
		if(oneTime)
		{
				oneTime = false;
		buttonLigthing.transform.Find("hit").gameObject.GetComponent<ParticleSystem>().Play ();
		}
		dementus.transform.Find ("BeamParticals").gameObject.SetActive (false);
		randMWave = Random.Range(0,3);
		CancelInvoke("EnemyWaveSystemRandom");
		level = 4;
		WaveCounter = 0;
		buttonPawm.GetComponent<SpriteButton>().enabled = false;
		for(int i = 0 ; i < randomMenion ; i++)
		{
			dementusMenion[i].GetComponent<BoxCollider2D>().enabled = true;
		}
		Invoke("EnemyWaveSystemRandom",2.5f);
	}

	/// <summary>
	/// Starts a new summon. It runs if the palm was not pressed within 4 s after the launches, or 1
	/// s after a boss hit that left lives. All minions are rewound first, so only the new 3 to 6
	/// come back.
	/// </summary>
	public void ResetMonsterAndMinions()
	{
		for(int i = 0 ; i < dementusMenion.Length ; i++)
		{
			dementusMenion[i].GetComponent<TweenAlpha>().ResetToBeginning();
			dementusMenion[i].GetComponent<TweenPosition>().ResetToBeginning();
		}

		buttonPawm.GetComponent<SpriteButton>().enabled = false;
		dementus.transform.Find ("BeamParticals").gameObject.transform.Find ("BeamSix").gameObject.SetActive (false);
		dementus.transform.Find ("BeamParticals").gameObject.SetActive (true);
		for(int i = 0 ; i < beamArray.Length ; i++)
		{
			beamArray[i].SetActive (false);
		}
		Singleton<GameManager>.Instance.cameraShakeScript.shakeDuration = 2;
		randomMenion = Random.Range (3,7);

		
		for (int i = 0 ; i < randomMenion ; i++)
		{
			dementusMenion[i].GetComponent<TweenAlpha>().PlayForward();
			beamArray[i].SetActive(true);
			dementusMenion[i].GetComponent<BoxCollider2D>().enabled = true;
		}
		Invoke("MonsterSumoningOff",2);


	}

	/// <summary>
	/// Cancelling the pending reset stops the missed-palm summon from running on top of this hit.
	/// The boss loses a life 1.9 s after the press: 0.5 s until EffectOnDemonBoss, then 1.4 s until
	/// DemonBossHit.
	/// </summary>
	public void OnPawmButtonPress()
	{
		CancelInvoke("ResetMonsterAndMinions");
		buttonPawm.GetComponent<SpriteButton>().enabled = false;
		mainCamera.GetComponent<RippleEffect>().enabled = true;
		Singleton<SoundManager>.Instance.PlayOneShots (Singleton<SoundManager>.Instance.SonicBoom );
		blastOfAwakening.GetComponent<SpriteAnimation>().ResetToBeginning();
		blastOfAwakening.GetComponent<SpriteAnimation>().Play();
		// The ring is shown and BlastFire hides it at once through SmokeyRingDisAppear. Keeping
		// this order makes the ring's fade-out start from visible.
		SmokeyRingAppear ();
		BlastFire();
		Invoke("EffectOnDemonBoss",0.5f);
	}

	public void EffectOnDemonBoss()
	{
		CancelInvoke("EffectOnDemonBoss");
		dementusDeath.SetActive(true);
		dementusDeath.GetComponent<SpriteAnimation>().ResetToBeginning();
		dementusDeath.GetComponent<SpriteAnimation>().Play();
		Invoke("DemonBossHit",1.4f);
	}

	/// <summary>
	/// Ends the hit effects, then takes one life through DemonLifeCount.
	/// </summary>
	public void DemonBossHit()
	{
		CancelInvoke("DemonBossHit");
		dementusDeath.SetActive(false);
		mainCamera.GetComponent<RippleEffect>().enabled = false;

		BlastFireOff ();
		DemonLifeCount();
	}

	/// <summary>
	/// dementusLifeCount starts at 3. Each hit removes a life, and the hit that removes the last
	/// one runs the end sequence. It is decremented before use as an index, so Dementuslife needs
	/// entries 0 to 2 and loses them from 2 down to 0.
	/// </summary>
	public void DemonLifeCount()
	{
		if(dementusLifeCount != 0)
		{
		dementusLifeCount -=1;
		Dementuslife[dementusLifeCount].GetComponent<TweenAlpha>().PlayForward();
		Dementuslife[dementusLifeCount].transform.Find("hit").gameObject.GetComponent<ParticleSystem>().Play ();
		// With lives left, a new summon starts 1 s later. On the last life the method calls
		// itself, and because the count is now 0 it goes straight into the end sequence.
		if(dementusLifeCount != 0)
			Invoke("ResetMonsterAndMinions",1);
		else
			DemonLifeCount();
		}
		else
		{
			Debug.Log ("I am at the end now ...");
			// Every child of the boss is deactivated, including beams and minions, so nothing from
			// the fight stays visible during the boss fade.
			for(int i = 0 ; i < dementus.transform.childCount ; i++)
			{
				dementus.transform.GetChild(i).gameObject.SetActive (false);
			}
			buttonPawm.GetComponent<Image>().CrossFadeAlpha(0f, 1.0f, false);
			buttonPawm.transform.Find("hit").gameObject.GetComponent<ParticleSystem>().Play ();
			dementus.GetComponent<TweenAlpha>().PlayForward();
			dementusDeathParticle.SetActive(true);
			dementusDeathParticle.GetComponent<ParticleSystem>().Play ();
			shield.transform.Find("ShieldOne").gameObject.GetComponent<TweenAlpha>().PlayForward ();
			shield.transform.Find("ShieldTwo").gameObject.GetComponent<TweenAlpha>().PlayForward ();
			Invoke("vignetDisapear",4);
		}
	}

	/// <summary>
	/// Ending timeline after the final hit: at 4 s the HUD and powers are removed, at 6 s the
	/// victory message appears, and at 10 s the next monster arrives.
	/// </summary>
	public void vignetDisapear()
	{
		CancelInvoke("vignetDisapear");
		vignet.GetComponent<Image>().CrossFadeAlpha(0, 4, false);
		for(int i = 0 ; i < lifeCount.Length ; i++)
		{
			lifeCount[i].SetActive(false);
		}
		BallOfLightining.SetActive(false);
		buttonPawm.SetActive(false);
		buttonLigthing.SetActive(false);
		buttonShield.SetActive(false);
		Invoke ("MessageOn",2);
	}

	public void MessageOn()
	{
		CancelInvoke ("MessageOn");
		message.GetComponent<Text>().CrossFadeAlpha(1, 1, false);
		Singleton<SoundManager>.Instance.PlayOneShots (Singleton<SoundManager>.Instance.greedDefeated );
		message.GetComponent<TweenScale>().PlayForward();
		bg.GetComponents<TweenColor>()[0].PlayForward();
		Invoke("LevelTwoMonsterAppear",4);
	}

	public void LevelTwoMonsterAppear()
	{
		CancelInvoke("LevelTwoMonsterAppear");
		message.GetComponent<Text>().CrossFadeAlpha(0, 0.4f, false);
		Singleton<GameManager>.Instance.cameraShakeScript.shakeDuration = 4;
		vignet.GetComponent<Image>().CrossFadeAlpha(1, 4, false);
		bg.GetComponents<TweenColor>()[1].PlayForward();
		Singleton<SoundManager>.Instance.PlayOneShots (Singleton<SoundManager>.Instance.notOverYet );
		// Marks chapter progress, and Save writes it to disk now instead of waiting for a normal
		// quit.
		PlayerPrefs.SetInt("chapOne" , 2);
		PlayerPrefs.Save ();
	}

	public void NextButtonPress()
	{
		Singleton<MenuManager>.Instance.PushMenu (GameManager.GameState.Loading);
	}

	/// <summary>
	/// Handles a hit enemy. Turning the collider off stops it from being hit twice, and the three
	/// movement tweens are disabled so it stays where it is while it fades. EnemyCreation turns the
	/// collider back on at its next spawn.
	/// </summary>
	public void Reset(GameObject enemy)
	{
		enemy.GetComponent<BoxCollider2D>().enabled = false;
		enemy.GetComponents<TweenPosition>()[0].enabled = false;
		enemy.GetComponents<TweenPosition>()[1].enabled = false;
		enemy.GetComponents<TweenPosition>()[2].enabled = false;
		enemy.GetComponent<TweenAlpha>().PlayForward();
		enemy.transform.Find("hit").gameObject.GetComponent<ParticleSystem>().Play ();
	}

	public void SheildCount()
	{
		shieldCount.text = string.Empty + PlayerPrefs.GetInt ("shield");
	}

	/// <summary>
	/// ShieldClick is cleared so only one shield is up at a time. shieldInActive reopens it 4.5 s
	/// later after a paid shield, or 2.5 s later after the tutorial one.
	/// </summary>
	public void OnSheildButtonPress()
	{
		if(Singleton<GameManager>.Instance.ShieldClick)
		{
		Singleton<GameManager>.Instance.ShieldClick = false;
		// Paid path: restores the ShieldOne sprite and hides its break animations, undoing
		// ShieldBreak, then takes one shield from stock.
		if(PlayerPrefs.GetInt ("shield") != 0 && isShieldOn)
		{
			shield.SetActive (true);
			shield.transform.Find ("ShieldOne").gameObject.SetActive (true); 
			shield.transform.Find ("ShieldOne").gameObject.GetComponent<SpriteRenderer>().enabled = true;
			shield.transform.Find ("ShieldOne").transform.Find ("animationOne").gameObject.SetActive (false);
			shield.transform.Find ("ShieldOne").transform.Find ("animationTwo").gameObject.SetActive (false);
			PlayerPrefs.SetInt("shield" , PlayerPrefs.GetInt("shield") - 1);
			shieldCount.text = string.Empty + PlayerPrefs.GetInt("shield");
			shieldTwo.SetActive(true);
			shieldTwo.GetComponent<TweenAlpha>().ResetToBeginning();
			shield.transform.Find("ShieldOne").gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
			Singleton<SoundManager>.Instance.PlayOneShots (Singleton<SoundManager>.Instance.sheild );
			Invoke("shieldInActive",4.5f);
		}
		else if(!isShieldOn)
		{
			shield.SetActive (true);
			shield.transform.Find ("ShieldOne").gameObject.SetActive (true); 
			shield.transform.Find ("ShieldOne").gameObject.GetComponent<SpriteRenderer>().enabled = true;
			shield.transform.Find ("ShieldOne").gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
			shieldTwo.SetActive(true);
			shieldTwo.GetComponent<TweenAlpha>().ResetToBeginning();
			Singleton<SoundManager>.Instance.PlayOneShots (Singleton<SoundManager>.Instance.sheild );
			Invoke("shieldInActive",2.5f);
			isShieldOn = true;
			tutCounter -=1;
			buttonShieldHeading.SetActive(false);
			CheckFourAllTutorialTask ();
		}
	}
	}

	public void shieldInActive()
	{
		CancelInvoke("shieldInActive");
		shieldTwo.GetComponent<TweenAlpha>().PlayForward();
		// In the boss phase ShieldOne is only a temporary shield, so it fades here as well. In
		// other stages it stays up.
		if(level == 4)
		shield.transform.Find("ShieldOne").gameObject.GetComponent<TweenAlpha>().PlayForward();
		Singleton<GameManager>.Instance.ShieldClick = true;
	}

	public void  BlastFire()
	{
		SmokeyRingDisAppear ();
		BallOfLightining.transform.Find("blast").gameObject.SetActive(true);
		BallOfLightining.transform.Find("blast").gameObject.GetComponent<SpriteAnimation>().ResetToBeginning();
		BallOfLightining.transform.Find("blast").gameObject.GetComponent<SpriteAnimation>().Play();
	}

	public void BlastFireOff()
	{
		BallOfLightining.transform.Find("blast").gameObject.GetComponent<SpriteAnimation>().enabled = false;
		BallOfLightining.transform.Find("blast").gameObject.SetActive(false);
	}

	public void SmokeyRingAppear()
	{
		BallOfLightining.SetActive (true);
		BallOfLightining.transform.Find("RotatingBall").gameObject.GetComponent<TweenAlpha>().PlayForward ();
		BallOfLightining.transform.Find("ElectricSpark").gameObject.GetComponent<TweenAlpha>().PlayForward ();
	}

	public void SmokeyRingDisAppear()
	{
		BallOfLightining.GetComponent<TweenAlpha>().PlayForward();
		BallOfLightining.transform.Find("RotatingBall").gameObject.GetComponent<TweenAlpha>().PlayReverse ();
		BallOfLightining.transform.Find("ElectricSpark").gameObject.GetComponent<TweenAlpha>().PlayReverse ();
	}

	/// <summary>
	/// During the boss tutorial, the first minion press clears the flag and starts the real summon
	/// 1.5 s later. Later presses skip this block.
	/// </summary>
	public void OnMinionPress(GameObject button)
	{
		Debug.Log ("yoyo am here again boom");
		if(PlayerPrefs.GetInt("GreedTutTwo") == 1)
		{
			PlayerPrefs.SetInt("GreedTutTwo", 0);
			Invoke("SpawnMinionByMonster",1.5f);
		}

		Singleton<SoundManager>.Instance.RandomDamgeThree();
		dementusMenion[3].transform.Find("Heading").gameObject.SetActive(false);
		// Disabling the collider allows one hit per minion. The launch tween stops so the minion
		// stays in place while its second TweenAlpha fades it out.
		button.GetComponent<BoxCollider2D>().enabled = false;
		button.GetComponents<TweenPosition>()[0].enabled = false;
		button.transform.Find("shine").gameObject.SetActive (false);
		button.GetComponents<TweenAlpha>()[1].PlayForward();
		button.transform.Find("hit").gameObject.GetComponent<ParticleSystem>().Play ();
	}

}
