/*
 * Kills any enemy- or boss-tagged collider that enters this shield, ignoring _BG. It disables the
 * target's collider and movement tweens, adds one to the saved score, plays a sound and particles,
 * and has GamePlayOne count a coin. Enemies lose their three swords instead of fading; bosses fade
 * through their second TweenAlpha but keep their shine child.
 */
using UnityEngine;

public class ShieldHitOne : MonoBehaviour {

    public GamePlayOne gamePlayOneScript;
	
    

	void Start () {
		
	}
	
	
	void Update () {
		
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name != "_BG")
        {

        if (other.tag == "enemy")
        {
            
            Debug.Log(gameObject.name + " Hit with " + other.name);

                other.GetComponent<BoxCollider2D>().enabled = false;
                other.GetComponents<TweenPosition>()[0].enabled = false;
                other.GetComponents<TweenPosition>()[1].enabled = false;
                other.GetComponents<TweenPosition>()[2].enabled = false;


                // The score is saved on every kill; for example, 41 becomes 42.
                PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") + 1);
                PlayerPrefs.Save();


                Singleton<SoundManager>.Instance.RandomEnemyKill();

                // Example: an enemy named E1 needs a child E1_Enemy with children 0, 1 and 2, each
                // with a sword child; a missing one makes the chain throw.
                GameObject one = other.transform.Find(other.name + "_Enemy").transform.Find("0").gameObject;
                GameObject two = other.transform.Find(other.name + "_Enemy").transform.Find("1").gameObject;
                GameObject three = other.transform.Find(other.name + "_Enemy").transform.Find("2").gameObject;

                one.transform.Find("sword").gameObject.SetActive(false);
                two.transform.Find("sword").gameObject.SetActive(false);
                three.transform.Find("sword").gameObject.SetActive(false);

                other.transform.Find("hit").gameObject.GetComponent<ParticleSystem>().Play();

                gamePlayOneScript.CoinCollectionCount();
            }


        else if (other.tag == "boss")
        {
            
            Debug.Log(gameObject.name + " Hit with " + other.name);

                // On bosses only the first TweenPosition is stopped.
                other.GetComponent<BoxCollider2D>().enabled = false;
                other.GetComponents<TweenPosition>()[0].enabled = false;

                Singleton<SoundManager>.Instance.RandomBossMinion();

                PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") + 1);
                PlayerPrefs.Save();

                other.GetComponents<TweenAlpha>()[1].PlayForward();

                other.transform.Find("hit").gameObject.GetComponent<ParticleSystem>().Play();

                gamePlayOneScript.CoinCollectionCount();
            }
        }
    }
}
