/*
 * Popup that grants one shield each time it opens and closes with Exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardedVideo : BaseMenu {

    void Start()
    {
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.popUp);
        // GetInt returns 0 when the key is absent, so the first grant stores 1.
        PlayerPrefs.SetInt("shield", PlayerPrefs.GetInt("shield") + 1);
    }

	// Update is called once per frame
	void Update () {
		
	}

    public void OnExitButtonPress()
    {
        Singleton<MenuManager>.Instance.PopMenu();
    }
}
