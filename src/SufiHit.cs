/*
 * Handles an enemy or boss touching one of the player's aura rings, skipping the collider named
 * _BG: the attacker is stopped, faded and given hit particles with a damage sound, and then a life
 * is spent. While GameManager's sufiLife is nonzero it is decremented and the camera shakes for
 * 0.2 s. Above index 0, the matching life icon goes off, bodyHit flashes, ring index - 1 takes
 * over, and SufiBlackOut hides this ring after 0.6 s. At zero life the last icon goes off, the
 * device vibrates, this object hides, enemies stop, and the game-over popup opens 2 s later.
 */
using UnityEngine;

public class SufiHit : MonoBehaviour {
 
    public GameObject[] AuraArray;
    public GameObject bodyHit;
    public GamePlay gamePlayScript;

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
                if (other.tag == "enemy")
                {
                    Singleton<SoundManager>.Instance.RandomDamgeThree();

                    other.GetComponent<BoxCollider2D>().enabled = false;
                    other.GetComponents<TweenPosition>()[0].enabled = false;
                    other.GetComponents<TweenPosition>()[1].enabled = false;
                    other.GetComponents<TweenPosition>()[2].enabled = false;

                    other.GetComponent<TweenAlpha>().PlayForward();

                    other.transform.Find("hit").gameObject.GetComponent<ParticleSystem>().Play();

                }

                else if (other.tag == "boss")
                {
                    Singleton<SoundManager>.Instance.RandomDamgeThree();

                    other.GetComponent<BoxCollider2D>().enabled = false;
                    other.GetComponents<TweenPosition>()[0].enabled = false;

                    other.GetComponents<TweenAlpha>()[1].PlayForward();

                    other.transform.Find("hit").gameObject.GetComponent<ParticleSystem>().Play();

                    other.transform.Find("shine").gameObject.SetActive(false);
                }

                // Example with sufiLife 2 and three rings: a hit on ring 2 leaves life at 1 and
                // activates ring 1; a hit there leaves 0 and activates ring 0; the next hit takes
                // the else branch. If life remains at index 0, only the life drops and ring 0's
                // collider goes off.
                if (Singleton<GameManager>.Instance.sufiLife != 0)
                {
                    Singleton<GameManager>.Instance.sufiLife--;

                    Singleton<GameManager>.Instance.cameraShakeScript.shakeDuration = 0.2f;

                    // The object's name must be a plain integer such as "2"; any other name makes
                    // int.Parse throw FormatException.
                    int auraIndex = int.Parse(this.name);

                    AuraArray[auraIndex].GetComponent<EdgeCollider2D>().enabled = false;

                    if (auraIndex != 0)
                    {
                    Debug.Log("auraIndex = " + auraIndex);

                        // lifeCount uses the same index, so the life icons and the rings must be
                        // ordered alike.
                        gamePlayScript.lifeCount[auraIndex].gameObject.transform.Find("on").gameObject.SetActive(false);

                        bodyHit.GetComponent<TweenAlpha>().PlayForward();

                        AuraArray[auraIndex - 1].SetActive(true);

                    AuraArray[auraIndex - 1].GetComponent<EdgeCollider2D>().enabled = true;

                        // The 0.6 s delay lets the bodyHit fade play forward before SufiBlackOut
                        // reverses it.
                        Invoke("SufiBlackOut", 0.6f);

                        
                    }
                
                }
                else
                {

                gamePlayScript.lifeCount[0].gameObject.transform.Find("on").gameObject.SetActive(false);

                Singleton<GameManager>.Instance.cameraShakeScript.shakeDuration = 0.2f;

                bodyHit.GetComponent<TweenAlpha>().PlayForward();

                Handheld.Vibrate();

                this.gameObject.SetActive(false);

                Debug.Log("I am here now");
                
                gamePlayScript.StopAllEnemies();

               
                //   gameOver popup enable

                Invoke("GameOverPopUpEnable", 2f);


                }

            }
        }
    }

    public void GameOverPopUpEnable()
    {
        CancelInvoke("GameOverPopUpEnable");

        gamePlayScript.GameOverPopUp();
    }


    public void SufiBlackOut()
    {
        CancelInvoke("SufiBlackOut");

        Handheld.Vibrate();

        bodyHit.GetComponent<TweenAlpha>().PlayReverse();

        Singleton<SoundManager>.Instance.RandomDamgeThree();

        this.gameObject.SetActive(false);
    }

}
