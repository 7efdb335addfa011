/*
 * Runs a prize wheel. A spin turns the circle to one of five preset angles chosen at random, and a
 * later delayed step shows the matching prize and adds it to PlayerPrefs. OnVideoButtonPress puts
 * a spin behind a rewarded ad, passing OnSpinButtonPress as the callback, or shows a try-again
 * panel when no ad is ready. prizeIndex links the spin, the ItemWon object that is shown and the
 * award in RewaredAward. WaitForReward schedules that award 1.9 seconds later.
 */
using UnityEngine;
using System;
using UnityEngine.UI;


public class SpinWheel : BaseMenu 
{

	public GameObject circle;
	int prizeIndex;

	public GameObject spinPointer;
	public GameObject buttonSpinWheel;
	public GameObject bg;
	public GameObject [] ItemWon;
	public GameObject tryAgainLatter;

	/// <summary>
	/// Final wheel angle for prize indices 0 to 4; ItemWon and the award branches use the same
	/// index.
	/// </summary>
	int[] prizeAngles = new int[5] {50,125,195,270,353};
	
	void Start ()
	{
		buttonSpinWheel.GetComponent<SpriteButton>().enabled = true;
		
	}
	
	void Update () 
	{

	}

	public void OnSpinButtonPress ()
	{
		Debug.Log ("Ads: I am calling like crazy :D ");
		for (int i = 0; i < 5; i++) 
		{
			ItemWon[prizeIndex].SetActive(false);
		}
		bg.SetActive (false);
		buttonSpinWheel.GetComponent<SpriteButton>().enabled = false;
		CancelInvoke ("OnSpinButtonPress");
		spinPointer.GetComponent<TweenRotation>().PlayForward();
		circle.GetComponent<TweenRotation>().ResetToBeginning();
		// Starting from the current angle makes each spin continue from where the last one
		// stopped, rather than snapping back to zero.
		circle.GetComponent<TweenRotation>().from.z = circle.transform.localEulerAngles.z;
		prizeIndex = UnityEngine.Random.Range (0, 5);
		// -2880 is eight full backward turns. For example, prizeIndex 2 gives a target of -2880 +
		// 195 = -2685 degrees, which ends at 195 after the turns.
		circle.GetComponent<TweenRotation>().to.z = -2880 + prizeAngles[prizeIndex];
		circle.GetComponent<TweenRotation>().PlayForward();
	}
	
	public void OnVideoButtonPress()
	{
		if (AdManager.Instance.RewardedAvailable) 
		{
			AdManager.Instance.ShowRewardedVideoAd(OnSpinButtonPress);
		}
		else
		{
			for (int i = 0; i < 5; i++) 
			{
				ItemWon[prizeIndex].SetActive(false);
			}
			bg.SetActive (true);
			tryAgainLatter.SetActive (true);
		}
	}

	public void WaitForReward()
	{
		for (int i = 0; i < 5; i++) 
		{
			ItemWon[prizeIndex].SetActive(false);
		}
		// Invoke calls the private method by its name string after 1.9 seconds, so renaming
		// RewaredAward would break this without a compile error.
		Invoke ("RewaredAward", 1.9f);
	}

	void RewaredAward()
	{
		CancelInvoke ("RewaredAward");
		bg.SetActive (true);
		ItemWon[prizeIndex].SetActive(true);
		buttonSpinWheel.GetComponent<SpriteButton>().enabled = true;
		// Indices 0, 1 and 2 add 50, 100 and 150 to "score"; index 3 adds one "shield" and index 4
		// adds one "blast".
		if (prizeIndex == 0) 
		{
			PlayerPrefs.SetInt ("score" ,PlayerPrefs.GetInt ("score") + 50);
		}
		else if (prizeIndex == 1)
		{
			PlayerPrefs.SetInt ("score" ,PlayerPrefs.GetInt ("score") + 100);
		}
		else if (prizeIndex == 2)
		{
			PlayerPrefs.SetInt ("score" ,PlayerPrefs.GetInt ("score") + 150);
		}
		else if (prizeIndex == 3)
		{
			PlayerPrefs.SetInt ("shield" ,PlayerPrefs.GetInt ("shield") + 1);
		}
		else if (prizeIndex == 4)
		{
			PlayerPrefs.SetInt ("blast" ,PlayerPrefs.GetInt ("blast") + 1);
		}
	}

	public void OnCrossButtonPress()
	{
		Singleton<MenuManager>.Instance.PopMenu();
	}
}
