/*
 * Drives the main menu. On Start it resets the background audio, hides the title pieces and menu
 * buttons at once, and starts a title animation built from chained Invoke calls. TitleOn fades the
 * title in. RestOfTitleOn fades in a, e and ing 1.5 seconds later. AllTitleOff fades everything
 * out 2.5 seconds after that and fades the buttons in, then TitleOn runs again after 3 seconds, so
 * the cycle repeats for as long as the menu is alive. Button handlers push menu states onto
 * MenuManager, and the coin label is refreshed from PlayerPrefs every frame.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class StartScene : BaseMenu 
{
	public GameObject[] buttonArray;
	public GameObject titleButton;
	public GameObject a;
	public GameObject e;
	public GameObject ing;
	public GameObject vignet;
	public GameObject sufi;
	public Text coinCollect;
	public bool onetime;
	void Start() 
	{	
		onetime = true;
		Singleton<SoundManager>.Instance.StopLopper ();
		Singleton<SoundManager>.Instance.StopBgs ();
		Singleton<SoundManager>.Instance.PlayBackGround (0);
		Invoke("AuraOneOn", 0.5f);

		for (int i = 0; i < buttonArray.Length; i++) 
		{
			// A 0.01 second fade to alpha 0 hides each image almost at once; passing false for
			// ignoreTimeScale makes the fades follow Time.timeScale.
			buttonArray[i].GetComponent<Image>().CrossFadeAlpha(0f, 0.01f, false);
		}

		titleButton.GetComponent<Image>().CrossFadeAlpha(0f, 0.01f, false);
		a.GetComponent<Image>().CrossFadeAlpha(0f, 0.01f, false);
		e.GetComponent<Image>().CrossFadeAlpha(0f, 0.01f, false);
		ing.GetComponent<Image>().CrossFadeAlpha(0f, 0.01f, false);
		CoinCollectionCount();
		Invoke("TitleOn", 0.5f);
	}

	private void Update()
	{
		// Because this runs every frame, coin changes made by other menus show up here without an
		// explicit refresh.
		CoinCollectionCount ();
	}


	public void TitleOn()
	{
		// Each step first cancels pending calls of its own name, which drops any other scheduled
		// copy of the same step.
		CancelInvoke ("TitleOn");

		titleButton.GetComponent<Image>().CrossFadeAlpha(1f, 1f, false);
		Invoke("RestOfTitleOn", 1.5f);
	}

	public void RestOfTitleOn()
	{
		CancelInvoke ("RestOfTitleOn");
		a.GetComponent<Image>().CrossFadeAlpha(1f, 1f, false);
		e.GetComponent<Image>().CrossFadeAlpha(1f, 1f, false);
		ing.GetComponent<Image>().CrossFadeAlpha(1f, 1f, false);
		Invoke("AllTitleOff", 2.5f);
	}

	public void AllTitleOff()
	{
		CancelInvoke ("AllTitleOff");
		// onetime is set true in Start, so the awakening sound plays once each time this menu
		// starts, not on every loop.
		if(onetime)
		{
			Singleton<SoundManager>.Instance.PlayOneShots (Singleton<SoundManager>.Instance.awakening);
			onetime = false;
		}
		titleButton.GetComponent<Image>().CrossFadeAlpha(0f, 0.2f, false);
		a.GetComponent<Image>().CrossFadeAlpha(0f, 0.5f, false);
		e.GetComponent<Image>().CrossFadeAlpha(0f, 0.5f, false);
		ing.GetComponent<Image>().CrossFadeAlpha(0f, 0.5f, false);
		sufi.GetComponent<Image>().CrossFadeAlpha(0f, 0.5f, false);
		// sufi and vignet are faded out here but never faded back in by this class, so they stay
		// hidden after the first cycle.
		vignet.GetComponent<Image>().CrossFadeAlpha(0f, 1.8f, false);
		for (int i = 0; i < buttonArray.Length; i++) 
		{
			buttonArray[i].GetComponent<Image>().CrossFadeAlpha(1f, 1f, false);
		}
		Invoke("TitleOn", 3f);
	}

	public void OnPlayButtonPress()
	{
		Singleton<SoundManager>.Instance.PlayOneShots (Singleton<SoundManager>.Instance.buttonPlay);
		// The 0.3 second delay lets the play sound start before the chapter-selection menu is
		// pushed.
		Invoke ("ButtonPlay", 0.3f);
	}
	
	public void ButtonPlay()
	{
		CancelInvoke ("ButtonPlay");
		Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.ChapterSelection);
	}

	public void OnStoreButtonPress()
	{
		// StoreOrShop tells Store which mode to open in: 1 here, and 0 from OnShopButtonPress,
		// where Store opens its in-app panel straight away.
		Singleton<GameManager>.Instance.StoreOrShop = 1;
		Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.Store);
	}

	public void OnSettingButtonPress()
	{
		Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.SettingPopUp);
	}

	public void OnInfoButtonPress()
	{
		Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.Credits);
	}
	
	public void OnMoreFunButtonPress()
	{
		Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.RateUs);
	}

	public void OnShopButtonPress()
	{
		Singleton<GameManager>.Instance.StoreOrShop = 0;
		Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.Store);
	}
	
	public void OnExitButtonPress()
	{
		Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.QuitPopUp);
	}

	public void OnVideoButtonPress()
	{
		Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.SpwinWheel);
	}

	void RewaredAward()
	{
		Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.RewardedVideo);
	}
	public void CoinCollectionCount()
	{
		// The label puts a dash before the score; for example, 120 coins shows as "-120".
		coinCollect.text = "-" + PlayerPrefs.GetInt ("score");
	}
}
