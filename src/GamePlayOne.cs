using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Chapter 1 level 2, the level that ShieldHitOne and SufiHitOne report to. Each member is done as
/// GamePlay does it for level 1, with level 2's sound.
/// </summary>
public class GamePlayOne : BaseMenu
{
	public GameObject[] enemyLevelOne;
	public GameObject[] lifeCount;
	public Text coinCollect;
	public GameObject gameOverPopUp;
	public Text gameOverText;

	public void StopAllEnemies()
	{
		for(int i = 0 ; i < enemyLevelOne.Length ; i++)
		{
			enemyLevelOne[i].SetActive(false);
		}
		CancelInvoke();
	}

	public void CoinCollectionCount()
	{
		coinCollect.text = "-" + PlayerPrefs.GetInt("score");
	}

	public void GameOverPopUp()
	{
		Singleton<SoundManager>.Instance.StopBgs();
		Singleton<SoundManager>.Instance.StopLopper ();
		Singleton<SoundManager>.Instance.PlayOneShots (Singleton<SoundManager>.Instance.envyPrevail );
		gameOverText.text = string.Empty + PlayerPrefs.GetInt("score");
		gameOverPopUp.SetActive(true);
		Singleton<GameManager>.Instance.sufiLifeOneTime = true;
		// Every second game over shows an interstitial, counted across both levels in GameManager.
		Singleton<GameManager>.Instance.adCount +=1;
		if(Singleton<GameManager>.Instance.adCount == 2)
		{
			Singleton<GameManager>.Instance.adCount = 0;
			AdManager.Instance.ShowInterstitial ();
		}
	}
}
