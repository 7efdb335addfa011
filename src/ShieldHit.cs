/*
 * Kills any enemy- or boss-tagged collider that enters the shield, ignoring the one named _BG. It
 * disables the target's collider and movement tweens, plays a kill sound and adds one to the saved
 * score. It then starts the target's fade and hit particles and has GamePlay count a coin. Bosses
 * also lose their shine child.
 */
using UnityEngine;

public class ShieldHit : MonoBehaviour {

    public GamePlay gamePlayScript;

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


                Debug.Log(this.gameObject.name + " Hit with " + other.name);

                // Disabling the collider first keeps the same target from triggering again.
                other.GetComponent<BoxCollider2D>().enabled = false;
                other.GetComponents<TweenPosition>()[0].enabled = false;
                other.GetComponents<TweenPosition>()[1].enabled = false;
                other.GetComponents<TweenPosition>()[2].enabled = false;

                Singleton<SoundManager>.Instance.RandomEnemyKill();

                // Reads, increments and saves at once; for example, a stored 41 is written back as
                // 42 immediately.
                PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") + 1);
                PlayerPrefs.Save();

                other.GetComponent<TweenAlpha>().PlayForward();

                other.transform.Find("hit").gameObject.GetComponent<ParticleSystem>().Play();

                gamePlayScript.CoinCollectionCount();
            }


            else if (other.tag == "boss")
            {

                Debug.Log(this.gameObject.name + " Hit with " + other.name);

                other.GetComponent<BoxCollider2D>().enabled = false;
                // Bosses carry one TweenPosition and at least two TweenAlpha components; index 1
                // selects the second fade.
                other.GetComponents<TweenPosition>()[0].enabled = false;

                Singleton<SoundManager>.Instance.RandomBossMinion();

                PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") + 1);
                PlayerPrefs.Save();

                other.GetComponents<TweenAlpha>()[1].PlayForward();

                other.transform.Find("hit").gameObject.GetComponent<ParticleSystem>().Play();

                other.transform.Find("shine").gameObject.SetActive(false);

                gamePlayScript.CoinCollectionCount();
            }
        }
    }
}
