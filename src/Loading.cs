/*
 * Loading screen that stops the background and looping sounds and plays the loading cue. After a
 * fixed 6 s it pushes the level state, while four rings spin in opposite directions.
 */
using UnityEngine;
using UnityEngine.UI;

public class Loading : BaseMenu {

    public GameObject ringOne;
    public GameObject ringTwo;
    public GameObject ringThree;
    public GameObject ringFour;

    // Use this for initialization
    void Start () {
        Singleton<SoundManager>.Instance.StopBgs();
        Singleton<SoundManager>.Instance.StopLopper();
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.loading);
        // Fixed delay, not tied to any actual load progress.
        Invoke("NewLevelLoaded",6f);
    }

	// Update is called once per frame
	void Update () {
        ringOne.transform.Rotate(0, 0, 5f * Time.deltaTime);
        ringTwo.transform.Rotate(0, 0, -5f * Time.deltaTime);
        ringThree.transform.Rotate(0, 0, 3f * Time.deltaTime);
        ringFour.transform.Rotate(0, 0, -3f * Time.deltaTime);
    }

    public void NewLevelLoaded() {
        // Clears the timer in case this was called before it fired.
        CancelInvoke("NewLevelLoaded");
        Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.GamePlayC1_L2);
    }
}
