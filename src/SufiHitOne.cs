/*
 * Handles an enemy or boss touching one of the player's aura rings, skipping the collider named
 * _BG. Enemies are stopped and lose their three swords, bosses are stopped and faded, and both get
 * hit particles and a damage sound before a life is spent. While GameManager's sufiLife is nonzero
 * it is decremented and the camera shakes. Above index 0, the matching life icon goes off, bodyHit
 * flashes, ring index - 1 takes over, and SufiBlackOut fades bodyHit back and hides this ring
 * after 0.6 s. At zero life the object shakes the camera, hides itself, stops all enemies through
 * GamePlayOne and opens the game-over popup 2 s later.
 */
using UnityEngine;

public class SufiHitOne : MonoBehaviour {

    public GameObject[] AuraArray;
    public GameObject bodyHit;
    public GamePlayOne gamePlayOneScript;
	
    void Start () {
		
	}
	
	
	void Update () {
		
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name != "_BG")
        {
            Debug.Log(this.name + " --- hit with --- " + other.name);
            if (other.tag == "enemy" || other.tag == "boss")
            {
                // This plays for every hit; the boss branch calls it a second time.
                Singleton<SoundManager>.Instance.RandomDamgeThree();

                if (other.tag == "enemy")
                {
                    other.GetComponent<BoxCollider2D>().enabled = false;
                    other.GetComponents<TweenPosition>()[0].enabled = false;
                    other.GetComponents<TweenPosition>()[1].enabled = false;
                    other.GetComponents<TweenPosition>()[2].enabled = false;

                    // Example: an enemy named E1 needs a child E1_Enemy with children 0, 1 and 2,
                    // each holding a sword child; a missing one makes the chain throw.
                    GameObject one = other.transform.Find(other.name + "_Enemy").transform.Find("0").gameObject;
                    GameObject two = other.transform.Find(other.name + "_Enemy").transform.Find("1").gameObject;
                    GameObject three = other.transform.Find(other.name + "_Enemy").transform.Find("2").gameObject;

                    one.transform.Find("sword").gameObject.SetActive(false);
                    two.transform.Find("sword").gameObject.SetActive(false);
                    three.transform.Find("sword").gameObject.SetActive(false);

                    other.transform.Find("hit").gameObject.GetComponent<ParticleSystem>().Play();

                }

                else if (other.tag == "boss")
                {
                    Singleton<SoundManager>.Instance.RandomDamgeThree();

                    other.GetComponent<BoxCollider2D>().enabled = false;
                    other.GetComponents<TweenPosition>()[0].enabled = false;

                    other.GetComponents<TweenAlpha>()[1].PlayForward();

                    other.transform.Find("hit").gameObject.GetComponent<ParticleSystem>().Play();

                }

                // Example with sufiLife 2 and three rings: a hit on ring 2 leaves life at 1 and
                // activates ring 1; a hit there leaves 0 and activates ring 0; the next hit takes
                // the else branch. If life remains at index 0, only the life drops and ring 0's
                // collider goes off.
                if (Singleton<GameManager>.Instance.sufiLife != 0)
                {
                    Singleton<GameManager>.Instance.sufiLife--;

                    Singleton<GameManager>.Instance.cameraShakeScript.shakeDuration = 0.2f;

                    // The object's name must be a plain integer such as "1"; any other name makes
                    // int.Parse throw FormatException.
                    int auraIndex = int.Parse(this.name);

                    AuraArray[auraIndex].GetComponent<EdgeCollider2D>().enabled = false;

                    if (auraIndex != 0)
                    {
                        Debug.Log("auraIndex = " + auraIndex);

                        // lifeCount shares the ring index, so the life icons and the rings must be
                        // ordered alike.
                        gamePlayOneScript.lifeCount[auraIndex].gameObject.transform.Find("on").gameObject.SetActive(false);

                        bodyHit.GetComponent<TweenAlpha>().PlayForward();

                        AuraArray[auraIndex - 1].SetActive(true);

                        AuraArray[auraIndex - 1].GetComponent<EdgeCollider2D>().enabled = true;

                        Invoke("SufiBlackOut", 0.6f);

                        
                    }

                }
                else
                {

                    gamePlayOneScript.lifeCount[0].gameObject.transform.Find("on").gameObject.SetActive(false);

                    Singleton<GameManager>.Instance.cameraShakeScript.shakeDuration = 0.2f;

                    bodyHit.GetComponent<TweenAlpha>().PlayForward();

                    this.gameObject.SetActive(false);

                    Debug.Log("I am here now");
                    gamePlayOneScript.StopAllEnemies();

                                        //   gameOver popup enable

                    Invoke("GameOverPopUpEnable", 2f);




                }

            }
        }
    }


    public void GameOverPopUpEnable()
    {
        // Drops any other pending popup call on this component before the popup opens.
        CancelInvoke("GameOverPopUpEnable");

        gamePlayOneScript.GameOverPopUp();
    }

    public void SufiBlackOut()
    {
        CancelInvoke("SufiBlackOut");

        bodyHit.GetComponent<TweenAlpha>().PlayReverse();

        this.gameObject.SetActive(false);
    }
}
