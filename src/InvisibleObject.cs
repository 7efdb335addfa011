/*
 * Lets an enemy-tagged object be struck by lightning while GameManager's isLightingButtonPress is
 * set. The object freezes itself and moves lighting onto itself. Half a second later EnemyDestroy
 * returns lighting to LightningStart, fades the object, plays its hit particles and sets
 * BlastClick.
 */
using UnityEngine;

public class InvisibleObject : MonoBehaviour {

    public Transform lighting;

    public GameObject LighthingHit;

    void OnTriggerStay2D(Collider2D other)
    {
        if (this.tag == "enemy")
        {
            Debug.Log(other.name + " --- " + this.name);

            if (Singleton<GameManager>.Instance.isLightingButtonPress)
            {
                this.GetComponent<BoxCollider2D>().enabled = false;

                lighting.localPosition = this.transform.localPosition;

                // Clearing the shared flag means one press strikes only the first enemy that sees
                // it.
                Singleton<GameManager>.Instance.isLightingButtonPress = false;

                this.GetComponents<TweenPosition>()[0].enabled = false;
                this.GetComponents<TweenPosition>()[1].enabled = false;
                this.GetComponents<TweenPosition>()[2].enabled = false;

                Invoke("EnemyDestroy", 0.5f);


            }
        }
    }

    public void EnemyDestroy()
    {
        CancelInvoke("EnemyDestroy");

        lighting.localPosition = LighthingHit.transform.Find("LightningStart").gameObject.transform.localPosition;

        LighthingHit.SetActive(false);

        this.GetComponent<TweenAlpha>().PlayForward();

        this.transform.Find("hit").gameObject.GetComponent<ParticleSystem>().Play();

        Singleton<GameManager>.Instance.BlastClick = true;
    }
}
