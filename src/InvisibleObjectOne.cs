/*
 * Strikes an enemy-tagged object with lightning while GameManager's isLightingButtonPress is set,
 * and plays its hit particles at once. After 0.5 s, EnemyDestroy returns lighting to
 * LightningStart, hides LighthingHit and the object's three swords, and sets BlastClick.
 */
using UnityEngine;

public class InvisibleObjectOne : MonoBehaviour {

    public Transform lighting;

    public GameObject LighthingHit;

    void OnTriggerStay2D(Collider2D other)
    {

        if (this.tag == "enemy")
        {
            Debug.Log(other.name + " --- " + this.name);

            if (Singleton<GameManager>.Instance.isLightingButtonPress)
            {

                // Disabling the collider stops further trigger calls, so the strike runs once per
                // object.
                this.GetComponent<BoxCollider2D>().enabled = false;

                this.GetComponents<TweenPosition>()[0].enabled = false;
                this.GetComponents<TweenPosition>()[1].enabled = false;
                this.GetComponents<TweenPosition>()[2].enabled = false;

                lighting.localPosition = this.transform.localPosition;

                Singleton<GameManager>.Instance.isLightingButtonPress = false;

                this.transform.Find("hit").gameObject.GetComponent<ParticleSystem>().Play();

                Invoke("EnemyDestroy", 0.5f);


            }
        }
    }

    public void EnemyDestroy()
    {
        CancelInvoke("EnemyDestroy");

        lighting.localPosition = LighthingHit.transform.Find("LightningStart").gameObject.transform.localPosition;

        LighthingHit.SetActive(false);

        // Example: an object named E1 needs a child E1_Enemy with children 0, 1 and 2, each
        // holding a sword child; if any of them is missing, the chain throws.
        GameObject one = this.transform.Find(this.name + "_Enemy").transform.Find("0").gameObject;
        GameObject two = this.transform.Find(this.name + "_Enemy").transform.Find("1").gameObject;
        GameObject three = this.transform.Find(this.name + "_Enemy").transform.Find("2").gameObject;

        one.transform.Find("sword").gameObject.SetActive(false);
        two.transform.Find("sword").gameObject.SetActive(false);
        three.transform.Find("sword").gameObject.SetActive(false);

        Singleton<GameManager>.Instance.BlastClick = true;
    }
}
