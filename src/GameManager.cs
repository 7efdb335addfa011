/*
 * Holds global game state as a singleton: the configured initial screen state, a navigation helper
 * and per-session gameplay flags. On enable it subscribes its own handler to the GameStateChanged
 * delegate, so whenever another caller invokes that delegate, Stack_Peek is refreshed from
 * MenuManager's navigation stack. Start resets the session fields and writes first-run defaults
 * into PlayerPrefs only for keys that do not exist yet. It then saves, so values stored by earlier
 * runs are kept.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using Random = UnityEngine.Random;
using UnityEngine.Advertisements;

public class GameManager : Singleton<GameManager>
{

    public enum GameState
    {
        StartScene,
        QuitPopUp,
        InfoPopUp,
        RewardedVideoPopUp,
        SettingPopUp,
        RateUs,
        GamePlayC1_L1,
        Intro,
        ChapterSelection,
        GamePlayC1_L2,
        Store,
        Loading,
        Credits,
        RewardedVideo,
        SpwinWheel,
    }
    //Core Tweakers************************(

    [Header("Core Tweakers")]

    [Space(5)]
    public GameState initialState;

    [Space(5)]
    public GameState Stack_Peek;
    /// <summary>
    /// Plain Action delegate that callers invoke after changing the navigation stack; it is null
    /// until OnEnable attaches the handler.
    /// </summary>
    public Action GameStateChanged;
    public NavigationManager navigationManager = new NavigationManager();
    [Space(10)]

    //Core Tweakers************************)
    [Header("Temp Attribs")]

    [Space(5)]
    public int GamePlayCount;
    public bool Call_Rate_Us;
    public bool isLeft;
    public bool isRight;
    public int StoreOrShop;
    public CameraShake cameraShakeScript;
    public bool ShieldClick;
    public bool BlastClick;
    public int sufiLife;
    public bool sufiLifeOneTime;
    public bool isLightingButtonPress;
    public int adCount;
    //Temporary Attribs**************************

    private void OnEnable()
    {
        // Subscribing here and removing in OnDisable keeps the handler attached only while the
        // component is enabled, and avoids adding it a second time when it is re-enabled.
        GameStateChanged += OnGameStateChanged;
    }
    private void OnDisable()
    {
        GameStateChanged -= OnGameStateChanged;
    }

    public void OnGameStateChanged()
    {
        // Reads the entry returned by Peek on MenuManager's navigation stack and casts it to
        // GameState, so that stack must hold GameState values for this cast to succeed.
        Stack_Peek = (GameState)Singleton<MenuManager>.Instance.navigationStack.Peek();
    }

    private void Start()
    {
        // These session values are reset on every Start, unlike the PlayerPrefs keys below, which
        // are seeded only once.
        ShieldClick = true;
        BlastClick = true;
        StoreOrShop = 0;
        sufiLife = 2;
        isLightingButtonPress = false;
        sufiLifeOneTime = true;
        adCount = 0;
        // Each HasKey guard writes a default only when the key is missing, so a stored value, for
        // example a shield count already spent down to 1, is left as it is rather than reset to 3.
        if (!PlayerPrefs.HasKey("RateUs"))
        {
            PlayerPrefs.SetInt("RateUs", 0);
        }

        if (!PlayerPrefs.HasKey("RA"))
        {
            PlayerPrefs.SetInt("RA", 0);
        }
        //save sound settings
        if (!PlayerPrefs.HasKey("sound"))
        {
            PlayerPrefs.SetInt("sound", 1);
        }
        if (!PlayerPrefs.HasKey("music"))
        {
            PlayerPrefs.SetInt("music", 1);
        }
        if (!PlayerPrefs.HasKey("vibration"))
        {
            PlayerPrefs.SetInt("vibration", 1);
        }
        //Game Attributes**************************
        if (!PlayerPrefs.HasKey("score"))
        {
            PlayerPrefs.SetInt("score", 0);
        }
        if (!PlayerPrefs.HasKey("shield"))
        {
            PlayerPrefs.SetInt("shield", 3);
        }
        if (!PlayerPrefs.HasKey("life"))
        {
            PlayerPrefs.SetInt("life", 0);
        }
        if (!PlayerPrefs.HasKey("blast"))
        {
            PlayerPrefs.SetInt("blast", 3);
        }
        //Game Attributes**************************


        //Tuto Popups
        if (!PlayerPrefs.HasKey("GreedTutOne"))
        {
            PlayerPrefs.SetInt("GreedTutOne", 1);
        }
        if (!PlayerPrefs.HasKey("GreedTutTwo"))
        {
            PlayerPrefs.SetInt("GreedTutTwo", 1);
        }
        if (!PlayerPrefs.HasKey("EnvyTutOne"))
        {
            PlayerPrefs.SetInt("EnvyTutOne", 1);
        }
        if (!PlayerPrefs.HasKey("EnvyTutTwo"))
        {
            PlayerPrefs.SetInt("EnvyTutTwo", 1);
        }
        if (!PlayerPrefs.HasKey("VideoIntro"))
        {
            PlayerPrefs.SetInt("VideoIntro", 0);
        }
        if (!PlayerPrefs.HasKey("chapOne"))
        {
            PlayerPrefs.SetInt("chapOne", 1);
        }

        // Writes the seeded defaults to disk now instead of relying on a later save.
        PlayerPrefs.Save();
    }
}
