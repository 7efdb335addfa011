/*
 * Runs the shop screen, where the "score" PlayerPrefs value serves as the coin balance for buying
 * shields, blasts and a one-time extra life, with counts shown in Text labels. A purchase goes
 * through only when the balance covers it; otherwise the in-app panel InAppBg opens instead.
 * GameManager.StoreOrShop, set before this menu is pushed, selects the mode. With 0, the in-app
 * panel opens at Start and its close button leaves the store; with any other value, closing the
 * panel returns to the item list. The Unity IAP callbacks at the end add purchased coin packs or
 * set RemoveAds on AdManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
public class Store : BaseMenu {

	public Text coinCollect;

	public Text shieldCount;
	
	public Text lifeCount;

	public Text blastCount;
	
	public GameObject InAppBg;

	public void OnIAPButton() 
	{
		InAppBg.SetActive(true);
	}
		
	public void OnIAPCrossButton()
	{
		if (Singleton<GameManager>.Instance.StoreOrShop == 0) 
		{
			AdManager.Instance.ShowInterstitial ();
			// Leaving requests an interstitial ad, then returns to the StartScene state through
			// PopMenuToState.
			Singleton<MenuManager>.Instance.PopMenuToState(GameManager.GameState.StartScene);
		}
		else
		{
			InAppBg.SetActive (false);
		}
	}

	void Start()
	{
		Singleton<SoundManager>.Instance.PlayOneShots (Singleton<SoundManager>.Instance.popUp);
		CoinCollectionCount ();
		blastCount.text = string.Empty + PlayerPrefs.GetInt ("blast");
		shieldCount.text = string.Empty + PlayerPrefs.GetInt ("shield");
		// The life label always starts at "0" here, because lives are kept on GameManager rather
		// than in PlayerPrefs.
		lifeCount.text = "0";
		if (Singleton<GameManager>.Instance.StoreOrShop == 0) 
		{
			OnIAPButton();
		}

	}

	void Update() 
	{

	}

	public void OnShieldTickPress()
	{
		// A shield costs 350 coins; with 500, the balance becomes 150 and "shield" goes up by one.
		if(PlayerPrefs.GetInt ("score") >= 350)
		{
			PlayerPrefs.SetInt ("score", PlayerPrefs.GetInt ("score") - 350);
			coinCollect.text = "-" + PlayerPrefs.GetInt ("score");
			PlayerPrefs.SetInt ("shield", PlayerPrefs.GetInt ("shield") + 1);
			shieldCount.text = string.Empty + PlayerPrefs.GetInt ("shield");
			// CoinCollectionCount then rewrites the label without the dash set a few lines above,
			// so the plain number is what stays on screen.
			CoinCollectionCount ();
		}
		else
		{
			InAppBg.SetActive(true);
		}

	}

	public void OnLifeTickPress()
	{
		// The check needs at least 2000 coins and a set sufiLifeOneTime flag; the purchase clears
		// that flag and sets sufiLife to 4.
		if(PlayerPrefs.GetInt ("score") >= 2000 && Singleton<GameManager>.Instance.sufiLifeOneTime)
		{
			Singleton<GameManager>.Instance.sufiLifeOneTime = false;
			PlayerPrefs.SetInt ("score", PlayerPrefs.GetInt ("score") - 200);
			coinCollect.text = "-" + PlayerPrefs.GetInt ("score");
			lifeCount.text = "2";
			Singleton<GameManager>.Instance.sufiLife = 4;
		}
		else
		{
			InAppBg.SetActive(true);
		}
	}

	public void OnBlastTickPress()
	{
		// A blast costs 200 coins and adds one to "blast".
		if(PlayerPrefs.GetInt ("score") >= 200)
		{
			PlayerPrefs.SetInt ("score", PlayerPrefs.GetInt ("score") - 200);
			coinCollect.text = "-" + PlayerPrefs.GetInt ("score");
			PlayerPrefs.SetInt ("blast", PlayerPrefs.GetInt ("blast") + 1);
			blastCount.text = string.Empty + PlayerPrefs.GetInt ("blast");
			CoinCollectionCount ();
		}
		else
		{
			InAppBg.SetActive(true);
		}
	}

	public void OnCrossButtonPress()
	{
		AdManager.Instance.ShowInterstitial ();
		Singleton<MenuManager>.Instance.PopMenuToState(GameManager.GameState.StartScene);
	}

	public void CoinCollectionCount()
	{
		coinCollect.text = string.Empty + PlayerPrefs.GetInt ("score");
	}
		/*==================================  Purchasing  =============================================
		==================================  Purchasing  ======================================================*/

	//when Product is Purchased this method is being called
	public void OnRemoveAdsPurchased(Product product) 
	{
		// Sets the remove-ads flag on AdManager; the product argument is not read.
		AdManager.Instance.RemoveAds = true;
		print ("Purchasing: Remove Ads Purchased");
	}

	//when Product is falied to Purchase ( any reason )
	public void OnRemoveAdsFailed(Product product, PurchaseFailureReason reason) 
	{
		print("Purchasing: Remove Ads failed to purchase because " + reason.ToString());
	}
	
	//when Product is Purchased this method is being called
	public void OnPackage20Purchased(Product product) 
	{
		print ("Purchasing: 20,000 coins Purchased");
		// Adds 20000 coins to the stored balance; this label keeps the dash prefix until
		// CoinCollectionCount runs again.
		PlayerPrefs.SetInt ("score", PlayerPrefs.GetInt ("score") + 20000);
		coinCollect.text = "-" + PlayerPrefs.GetInt ("score");
	}

	//when Product is Purchased this method is being called
	public void OnPackage60Purchased(Product product) 
	{
		print ("Purchasing: 60,000 coins Purchased");
		PlayerPrefs.SetInt ("score", PlayerPrefs.GetInt ("score") + 60000);
		coinCollect.text = "-" + PlayerPrefs.GetInt ("score");
	}
	
	//when Product is falied to Purchase ( any reason )
	public void OnPackageFailed(Product product, PurchaseFailureReason reason) 
	{
		print("Purchasing: coins failed to purchase because " + reason.ToString());
	}
}
