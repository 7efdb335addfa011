using UnityEngine;
using UnityEngine.SceneManagement;

public class Credits : BaseMenu {

	public GameObject circle;
	// Use this for initialization
	void Start () {

        // The pop-up sound plays once when the credits open.
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.popUp);

      

	}
	
	// Update is called once per frame
	void Update () {

	}

	public void OnNextButtonPress()
	{
        // Pops back to the menu that was open before the credits.
        Singleton<MenuManager>.Instance.PopMenu();
    }
}
