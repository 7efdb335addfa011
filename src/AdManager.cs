/*
 * Wraps the legacy Unity Ads API for two placements whose IDs are set in the inspector. The
 * RemoveAds flag in PlayerPrefs blocks interstitials, while rewarded videos ignore it.
 * ShowRewardedVideoAd keeps the caller's action in RewardPlayer. RewardedCallbacks runs that
 * action only on a Finished result, so the reward depends on how the ad ended rather than on the
 * call itself. Instance looks for the component in the scene on first use and caches it.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{
    static AdManager instance;

    /// <summary>
    /// Holds the pending reward between a show and its result; a second show before the result
    /// arrives replaces it.
    /// </summary>
    private Action RewardPlayer;

    public bool RemoveAds
    {
        get
        {
            // An unset key reads as 0, so ads count as not removed until the flag is set.
            return PlayerPrefs.GetInt("RA") == 1;
        }
        set
        {
            // if remove ads
            // interstitrial ads will never show up
            // but rewarded video ads can still appear
            PlayerPrefs.SetInt("RA", value == true ? 1 : 0);
        }
    }

    [SerializeField] string rewardedID = "rewardedVideo";

    [SerializeField] string interstitialID = "video";

    public bool RewardedAvailable
    {
        get
        {
            return Advertisement.IsReady(rewardedID);
        }
    }

    public bool InterstitialAvailable
    {
        get
        {
            return Advertisement.IsReady(interstitialID);
        }
    }

    public static AdManager Instance
    {
        get
        {
            // While no AdManager exists in the scene, the lookup returns null and runs again on
            // every access.
            if (instance == null)
            {
                // so search in the scene
                instance = FindObjectOfType<AdManager>();
            }
            return instance;
        }
    }

    public void ShowInterstitial()
    {
        print("Ads: Initialized? " + Advertisement.isInitialized);

        if (RemoveAds)
            return;

        if (InterstitialAvailable) Advertisement.Show(interstitialID);
    }

    public void ShowRewardedVideoAd(Action OnComplete = null)
    {
        print("Ads: Initialized? " + Advertisement.isInitialized);
        if (RewardedAvailable)
        {
            ShowOptions option = new ShowOptions();

            option.resultCallback = RewardedCallbacks;

            RewardPlayer = OnComplete;

            Advertisement.Show(rewardedID, option);
        }
    }

    void RewardedCallbacks(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:

                print("Ads: Rewarded Video Completed");
                // Cleared after the call so a later Finished result cannot grant the same reward
                // twice.
                if (RewardPlayer != null) RewardPlayer.Invoke();
                RewardPlayer = null;
                break;
            case ShowResult.Skipped:
                print("Ads: Rewarded Video Skipped");
                break;
            case ShowResult.Failed:
                print("Ads: Rewarded Video failed to be shown");
                break;
        }
    }
}
