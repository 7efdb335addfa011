/*
 * Quit confirmation popup that plays a sound on open: the tick quits the application, the cross
 * pops back to the menu underneath.
 */
using UnityEngine;
using UnityEngine.UI;


public class QuitPopUp : BaseMenu {

	// Use this for initialization
	void Start () {
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.popUp);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnTickButtonPress()
    {
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.buttonNext);
        // Has no effect when running inside the Unity editor.
        Application.Quit();
    }

    public void OnCrossButtonPress()
    {
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.buttonNext);
        Singleton<MenuManager>.Instance.PopMenu();
    }
}
