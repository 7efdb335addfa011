/*
 * Drives the game's menus end to end by sending text commands through Do, each either a tap on a
 * named handler or object path or a wait of some seconds. It then checks the results through Peek
 * (the top of GameManager's state stack), Top (the menu object on top), PlayerPrefs values, and
 * Count (how many lines of captured console output contain a phrase). Every test starts from what
 * the Play constructor leaves: a freshly loaded scene in the Intro state, backed by its own new
 * prefs file. Most tests first tap OnNextButtonPress to leave the Intro for the main menu.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Inherits the setup from Play, and xUnit builds a new instance for each Fact and each InlineData
/// row, so every case gets its own scene, prefs file and log.
/// </summary>
public class MenuTests : Play
{
    [Fact]
    public void FirstLaunchWritesEachDefaultOnceAndKeepsSavedValues()
    {
        // The Play constructor has already loaded the scene, so the first launch is over before
        // this check and Intro must be on top of the state stack.
        Assert.Equal(GameManager.GameState.Intro, Peek);
        // First-launch defaults are three shields and three blasts, chapOne and GreedTutOne at 1,
        // and VideoIntro at 0.
        Assert.Equal(3, PlayerPrefs.GetInt("shield"));
        Assert.Equal(3, PlayerPrefs.GetInt("blast"));
        Assert.Equal(1, PlayerPrefs.GetInt("chapOne"));
        Assert.Equal(1, PlayerPrefs.GetInt("GreedTutOne"));
        Assert.Equal(0, PlayerPrefs.GetInt("VideoIntro"));
        // Only presence is checked for score, life and RA, not their values.
        Assert.True(PlayerPrefs.HasKey("score") && PlayerPrefs.HasKey("life") && PlayerPrefs.HasKey("RA"));
        // Reads the prefs file itself, so the defaults must have been saved to disk as key=value
        // lines, not just set in memory.
        Assert.Contains("shield=3", File.ReadAllLines(prefsFile));

        // A changed value is saved and the scene is loaded again. If defaults were written on
        // every load rather than only when missing, shield would fall back to 3.
        PlayerPrefs.SetInt("shield", 7);
        PlayerPrefs.Save();
        Scene.Load();
        Assert.Equal(7, PlayerPrefs.GetInt("shield"));
        Assert.Equal(GameManager.GameState.Intro, Peek);
    }

    [Fact]
    public void IntroRevealsTheWordsThenNextOpensTheMainMenu()
    {
        // Next must still be hidden after 20 seconds but shown within the next 1.5, so the reveal
        // ends between 20 and 21.5 seconds in.
        Do("wait 20");
        Assert.False(Obj("ButtonNext").activeSelf);
        Do("wait 1.5");
        Assert.True(Obj("ButtonNext").activeSelf);
        // Each word's one-shot line must appear after the previous word's, so the words play in
        // this order. A missing word gives IndexOf -1, which is never greater than last.
        int last = 0;
        foreach (string word in new[] { "arrogance", "ego", "envy", "fear", "greed", "hatered", "misery", "vengence" })
        {
            // The trailing space stops a word from matching a longer clip name that begins with
            // it.
            int at = log.ToString().IndexOf("one shot " + word + " ");
            Assert.True(at > last, word);
            last = at;
        }
        Do("tap OnNextButtonPress");
        Assert.Equal(GameManager.GameState.StartScene, Peek);
    }

    [Fact]
    public void MainMenuShowsCoinsLoopsItsTitleAndOpensChapterSelectionAfterPlay()
    {
        // Score is set before leaving the Intro so the main menu reads it as it opens, and the
        // menu shows it with a leading minus.
        PlayerPrefs.SetInt("score", 42);
        Do("tap OnNextButtonPress");
        SoundManager sound = Singleton<SoundManager>.Instance;
        // The main menu must start the looping clip BGz0 on the SoundManager's Looper.
        Assert.Equal("BGz0", sound.Looper.clip.name);
        Assert.True(sound.Looper.isPlaying);
        Assert.Equal("-42", Top<StartScene>().coinCollect.text);
        Image title = Obj("titleButton").GetComponent<Image>();
        // The title's alpha is sampled at 2, 5 and 9 seconds: fully shown, fully hidden, then
        // shown again. This proves the fade repeats rather than running once.
        Do("wait 2");
        Assert.Equal(1f, title.color.a);
        Do("wait 3");
        Assert.Equal(0f, title.color.a);
        Do("wait 4");
        Assert.Equal(1f, title.color.a);

        // The tap sounds once and keeps StartScene on top. ChapterSelection arrives only after 0.3
        // seconds, so the switch is delayed.
        Do("tap OnPlayButtonPress");
        Assert.Equal(1, Count("one shot buttonPlay"));
        Assert.Equal(GameManager.GameState.StartScene, Peek);
        Do("wait 0.3");
        Assert.Equal(GameManager.GameState.ChapterSelection, Peek);
    }

    /// <summary>
    /// Each row gives the opening handler, the state it must push, and the handler that closes that
    /// pop-up.
    /// </summary>
    [Theory]
    [InlineData("OnSettingButtonPress", GameManager.GameState.SettingPopUp, "OnCrossPress")]
    [InlineData("OnInfoButtonPress", GameManager.GameState.Credits, "OnNextButtonPress")]
    [InlineData("OnMoreFunButtonPress", GameManager.GameState.RateUs, "OnCrossButtonPress")]
    [InlineData("OnExitButtonPress", GameManager.GameState.QuitPopUp, "OnCrossButtonPress")]
    [InlineData("OnVideoButtonPress", GameManager.GameState.SpwinWheel, "OnCrossButtonPress")]
    public void PopUpsOpenOverTheMainMenuAndCloseBackToIt(string open, GameManager.GameState popUp, string close)
    {
        Do("tap OnNextButtonPress");
        StartScene menu = Top<StartScene>();
        Do("tap " + open);
        Assert.Equal(popUp, Peek);
        // The main menu must stay active beneath the pop-up, so pop-ups are layered over it rather
        // than replacing it.
        Assert.True(menu != null && menu.gameObject.activeInHierarchy);
        Do("tap " + close);
        Assert.Equal(GameManager.GameState.StartScene, Peek);
        // Assert.Same checks identity: closing must uncover the same StartScene object, not a
        // rebuilt one.
        Assert.Same(menu, Program.Top);
    }

    [Fact]
    public void StoreOpensClosedAndShopOpensOnTheInAppPanel()
    {
        Do("tap OnNextButtonPress", "tap OnStoreButtonPress");
        Assert.Equal(GameManager.GameState.Store, Peek);
        // StoreOrShop tells the two entries apart. The Store button gives 1 with the in-app panel
        // hidden; the Shop button gives 0 with it shown.
        Assert.Equal(1, Singleton<GameManager>.Instance.StoreOrShop);
        Assert.False(Top<Store>().InAppBg.activeSelf);
        // With the panel hidden, its cross leaves the store open. Opened from Shop further down,
        // the same cross closes the store back to the menu.
        Do("tap OnIAPCrossButton");
        Assert.Equal(GameManager.GameState.Store, Peek);
        Do("tap OnCrossButtonPress");
        Assert.Equal(GameManager.GameState.StartScene, Peek);

        Do("tap OnShopButtonPress");
        Assert.Equal(0, Singleton<GameManager>.Instance.StoreOrShop);
        Assert.True(Top<Store>().InAppBg.activeSelf);
        Do("tap OnIAPCrossButton");
        Assert.Equal(GameManager.GameState.StartScene, Peek);
        // One interstitial is expected for each closing of the store: the store cross and the
        // shop's in-app cross make two.
        Assert.Equal(2, Count("Advertisement: shows video"));
    }

    [Fact]
    public void ChapterOneOpensLevelOneWhileChapOneIsOneAndLevelTwoAfter()
    {
        // The half-second wait covers the delayed switch after Play.
        Do("tap OnNextButtonPress", "tap OnPlayButtonPress", "wait 0.5");
        ChapterSelection chapters = Top<ChapterSelection>();
        // On a first launch only chapter one's button is enabled.
        Assert.True(chapters.chapters[0].GetComponent<SpriteButton>().enabled);
        Assert.False(chapters.chapters[1].GetComponent<SpriteButton>().enabled);
        Assert.True(chapters.chapters[0].transform.Find("text").gameObject.activeSelf);
        Do("tap chapters/0");
        Assert.Equal(GameManager.GameState.GamePlayC1_L1, Peek);

        // chapOne is changed while level 1 is open. Going home and back shows the chapter button
        // reads the value anew each time.
        PlayerPrefs.SetInt("chapOne", 2);
        Do("tap OnHomeButtonPress", "tap OnPlayButtonPress", "wait 0.5", "tap chapters/0");
        Assert.Equal(GameManager.GameState.GamePlayC1_L2, Peek);
    }

    [Fact]
    public void StoreChargesEachPriceAndOpensTheInAppPanelWhenCoinsAreShort()
    {
        // 2750 coins covers a life at 200, a shield at 350 and a blast at 200: 2750 - 200 = 2550,
        // 2550 - 350 = 2200, 2200 - 200 = 2000. The in-app panel therefore stays hidden.
        PlayerPrefs.SetInt("score", 2750);
        Do("tap OnNextButtonPress", "tap OnStoreButtonPress");
        Store store = Top<Store>();
        Assert.Equal("2750", store.coinCollect.text);
        Assert.Equal("3", store.shieldCount.text);
        Assert.Equal("3", store.blastCount.text);
        Assert.Equal("0", store.lifeCount.text);

        Do("tap OnLifeTickPress");
        Assert.Equal(2550, PlayerPrefs.GetInt("score"));
        // The store's life label and GameManager.sufiLife are checked separately because they
        // differ here: 2 on screen, 4 in the field.
        Assert.Equal("2", store.lifeCount.text);
        Assert.Equal(4, Singleton<GameManager>.Instance.sufiLife);
        Do("tap OnShieldTickPress");
        Assert.Equal(2200, PlayerPrefs.GetInt("score"));
        Assert.Equal(4, PlayerPrefs.GetInt("shield"));
        Assert.Equal("4", store.shieldCount.text);
        Do("tap OnBlastTickPress");
        Assert.Equal(2000, PlayerPrefs.GetInt("score"));
        Assert.Equal("4", store.blastCount.text);
        Assert.Equal("2000", store.coinCollect.text);
        Assert.False(store.InAppBg.activeSelf);

        // The extra life is sold once a game, even with the coins for it.
        Do("tap OnLifeTickPress");
        Assert.Equal(2000, PlayerPrefs.GetInt("score"));
        Assert.True(store.InAppBg.activeSelf);

        Do("tap OnIAPCrossButton");
        // Each price is tried one coin short: 349 against the shield's 350, and 199 against the
        // blast's 200. Counts stay at 4 and the in-app panel opens instead.
        PlayerPrefs.SetInt("score", 349);
        Do("tap OnShieldTickPress");
        Assert.Equal(4, PlayerPrefs.GetInt("shield"));
        Assert.True(store.InAppBg.activeSelf);
        Do("tap OnIAPCrossButton");
        PlayerPrefs.SetInt("score", 199);
        Do("tap OnBlastTickPress");
        Assert.Equal(199, PlayerPrefs.GetInt("score"));
        Assert.Equal(4, PlayerPrefs.GetInt("blast"));
        Assert.True(store.InAppBg.activeSelf);
    }

    [Fact]
    public void StoreCrossShowsAnInterstitialUnlessAdsAreRemoved()
    {
        Do("tap OnNextButtonPress", "tap OnStoreButtonPress", "tap OnCrossButtonPress");
        Assert.Equal(GameManager.GameState.StartScene, Peek);
        // Count matches the phrase anywhere in a line, so one here means exactly one interstitial
        // so far.
        Assert.Equal(1, Count("Advertisement: shows video"));
        // Setting RemoveAds must also store RA as 1 in PlayerPrefs. The second closing then adds
        // no video line.
        AdManager.Instance.RemoveAds = true;
        Do("tap OnStoreButtonPress", "tap OnCrossButtonPress");
        Assert.Equal(1, Count("Advertisement: shows video"));
        Assert.Equal(1, PlayerPrefs.GetInt("RA"));
    }

    [Fact]
    public void PurchasesAreAnsweredUnpaidAndOnlyAReportedPurchaseGrants()
    {
        // Each purchase comes back declined, so no coins or ad removal follow. Both coin buttons
        // log the same phrase, hence a count of two.
        Do("tap OnNextButtonPress", "tap OnShopButtonPress", "tap InAppBg/RemoveAds", "tap InAppBg/Coins20000", "tap InAppBg/Coins60000");
        Assert.Equal(1, Count("Remove Ads failed to purchase because PaymentDeclined"));
        Assert.Equal(2, Count("coins failed to purchase because PaymentDeclined"));
        Assert.Equal(0, PlayerPrefs.GetInt("score"));
        Assert.False(AdManager.Instance.RemoveAds);

        // Invoking each button's onPurchaseComplete with an empty Product runs the grant path
        // directly: 20000 + 60000 = 80000 coins, and RemoveAds turns on.
        Obj("InAppBg/Coins20000").GetComponent<IAPButton>().onPurchaseComplete.Invoke(new Product());
        Obj("InAppBg/Coins60000").GetComponent<IAPButton>().onPurchaseComplete.Invoke(new Product());
        Obj("InAppBg/RemoveAds").GetComponent<IAPButton>().onPurchaseComplete.Invoke(new Product());
        Assert.Equal(80000, PlayerPrefs.GetInt("score"));
        Assert.Equal("-80000", Top<Store>().coinCollect.text);
        Assert.True(AdManager.Instance.RemoveAds);
    }

    [Fact]
    public void SettingsShowTheStoredStateAndToggleEachBothWays()
    {
        // music is 0 before the menus open, so settings must show musicOff and the Looper must be
        // silent from the start.
        PlayerPrefs.SetInt("music", 0);
        Do("tap OnNextButtonPress", "tap OnSettingButtonPress");
        SettingPopUp settings = Top<SettingPopUp>();
        SoundManager sound = Singleton<SoundManager>.Instance;
        Assert.Same(settings.musicOff, settings.buttonMusic.GetComponent<Image>().sprite);
        Assert.Equal(0f, sound.Looper.volume);
        Assert.Same(settings.soundOn, settings.buttonSound.GetComponent<Image>().sprite);

        Do("tap OnMusicPress");
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Assert.Same(settings.musicOn, settings.buttonMusic.GetComponent<Image>().sprite);
        Assert.Equal(1f, sound.Looper.volume);

        // Sound off mutes the SoundManager's own AudioSource and its OneShotLooper but leaves the
        // Looper, which carries the music, at full volume.
        Do("tap OnSoundPress");
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.Same(settings.soundOff, settings.buttonSound.GetComponent<Image>().sprite);
        Assert.Equal(0f, sound.GetComponent<AudioSource>().volume);
        Assert.Equal(0f, sound.OneShotLooper.volume);
        Assert.Equal(1f, sound.Looper.volume);
        Do("tap OnSoundPress");
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.Equal(1f, sound.GetComponent<AudioSource>().volume);

        // Vibration starts on, so the first tap turns it off and the second restores it.
        Do("tap OnVibrationPress");
        Assert.Equal(0, PlayerPrefs.GetInt("vibration"));
        Assert.Same(settings.vibrationOff, settings.buttonVibration.GetComponent<Image>().sprite);
        Do("tap OnVibrationPress");
        Assert.Equal(1, PlayerPrefs.GetInt("vibration"));
        Assert.Same(settings.vibrationOn, settings.buttonVibration.GetComponent<Image>().sprite);
    }

    [Fact]
    public void RateUsLoopsItsWordsAndOpensTheStorePageAndQuitQuits()
    {
        Do("tap OnNextButtonPress", "tap OnMoreFunButtonPress");
        // The For image's alpha is sampled at 1.9, 3.4 and 10.9 seconds: above half, then zero,
        // then above half again.
        Image first = Top<RateUs>().For.GetComponent<Image>();
        Do("wait 1.9");
        Assert.True(first.color.a > 0.5f);
        Do("wait 1.5");
        Assert.Equal(0f, first.color.a);
        Do("wait 7.5");
        Assert.True(first.color.a > 0.5f);
        // The tick opens a URL but leaves RateUs on top.
        Do("tap OnTickButtonPress");
        Assert.Equal(1, Count("Application: open URL "));
        Assert.Equal(GameManager.GameState.RateUs, Peek);

        // Opening the quit pop-up does not quit; only its tick sets quitRequested.
        Do("tap OnCrossButtonPress", "tap OnExitButtonPress");
        Assert.False(Engine.quitRequested);
        Do("tap OnTickButtonPress");
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void SpinWheelTurnsToEachPrizeAndGrantsIt()
    {
        Do("tap OnNextButtonPress", "tap OnVideoButtonPress");
        SpinWheel wheel = Top<SpinWheel>();
        // Resting angles for the five prizes in ItemWon order. A spin must end eight turns back
        // plus the prize angle, so prize 2 rests at -2880 + 195 = -2685.
        int[] angles = { 50, 125, 195, 270, 353 };
        var seen = new bool[5];
        // Spins until every prize has appeared, capped at 200 so a prize that never comes fails
        // the last assert instead of looping forever.
        for (int spin = 0; spin < 200 && System.Array.IndexOf(seen, false) >= 0; spin++)
        {
            int score = PlayerPrefs.GetInt("score"), shield = PlayerPrefs.GetInt("shield"), blast = PlayerPrefs.GetInt("blast");
            // Two taps must still make a single spin, since the angle check allows exactly one.
            // The score must not change before 6.5 seconds, so the prize is granted only once the
            // wheel stops.
            Do("tap buttonSpinWheel", "tap buttonSpinWheel", "wait 6.5");
            Assert.Equal(score, PlayerPrefs.GetInt("score"));
            Do("wait 0.5");
            int prize = System.Array.FindIndex(wheel.ItemWon, item => item.activeSelf);
            Assert.Equal(-2880 + angles[prize], wheel.circle.transform.localEulerAngles.z, 3);
            // Prizes 0 to 2 add 50, 100 and 150 coins; prize 3 adds one shield and prize 4 one
            // blast.
            Assert.Equal(new[] { 50, 100, 150, 0, 0 }[prize], PlayerPrefs.GetInt("score") - score);
            Assert.Equal(prize == 3 ? 1 : 0, PlayerPrefs.GetInt("shield") - shield);
            Assert.Equal(prize == 4 ? 1 : 0, PlayerPrefs.GetInt("blast") - blast);
            seen[prize] = true;
        }
        Assert.DoesNotContain(false, seen);
    }

    [Fact]
    public void VideoButtonSpinsAfterAFinishedAdOrSaysTryAgainLater()
    {
        Do("tap OnNextButtonPress", "tap OnVideoButtonPress");
        SpinWheel wheel = Top<SpinWheel>();
        // Advertisement.result sets what the next show reports. A skipped video must leave the
        // wheel at 0 degrees.
        Advertisement.result = ShowResult.Skipped;
        Do("tap OnVideoButtonPress", "wait 8");
        Assert.Equal(0f, wheel.circle.transform.localEulerAngles.z);
        Advertisement.result = ShowResult.Finished;
        Do("tap OnVideoButtonPress", "wait 8");
        Assert.Single(wheel.ItemWon, item => item.activeSelf);

        // With no ad ready the button shows tryAgainLatter and plays no video, so only the two
        // earlier rewarded shows are counted.
        Advertisement.ready = false;
        Do("tap OnVideoButtonPress");
        Assert.True(wheel.tryAgainLatter.activeSelf);
        Assert.Equal(2, Count("Advertisement: shows rewardedVideo"));
    }

    [Fact]
    public void RewardedVideoPopUpGrantsOneShieldAsItOpens()
    {
        // Opening this pop-up grants one shield (3 to 4), and closing it grants no second one.
        Do("tap OnNextButtonPress", "tap RewaredAward");
        Assert.Equal(GameManager.GameState.RewardedVideo, Peek);
        Assert.Equal(4, PlayerPrefs.GetInt("shield"));
        Do("tap OnExitButtonPress");
        Assert.Equal(GameManager.GameState.StartScene, Peek);
        Assert.Equal(4, PlayerPrefs.GetInt("shield"));
    }

    [Fact]
    public void PopMenuToStateDestroysEveryMenuAboveAndMakesTheStateAgain()
    {
        // The store is opened over level 1, and no GamePlay object may exist while it is up.
        Do("tap OnNextButtonPress", "tap OnPlayButtonPress", "wait 0.5", "tap ChapterOneButtonPress", "tap OnShopButtonPress");
        Assert.Equal(GameManager.GameState.Store, Peek);
        Assert.Empty(Object.FindObjectsOfType<GamePlay>());
        // Closing pops back to StartScene: the stack keeps two entries, one of them StartScene,
        // and a single BaseMenu object remains.
        Do("tap OnCrossButtonPress");
        Assert.Equal(GameManager.GameState.StartScene, Peek);
        Assert.Single(Singleton<MenuManager>.Instance.navigationStack.ToArray(), s => (GameManager.GameState)s == GameManager.GameState.StartScene);
        Assert.Equal(2, Singleton<MenuManager>.Instance.navigationStack.Count);
        Assert.Single(Object.FindObjectsOfType<BaseMenu>());
        // -0 shows the menu was built again and read the current score of zero.
        Assert.Equal("-0", Top<StartScene>().coinCollect.text);
    }

    [Fact]
    public void SoundReplacesTracksPlaysVariantsAndSwitchesSoundAndMusicApart()
    {
        Do("tap OnNextButtonPress", "tap OnPlayButtonPress", "wait 0.5");
        SoundManager sound = Singleton<SoundManager>.Instance;
        // Chapter selection must switch the loop to BGz2.
        Assert.Equal("BGz2", sound.Looper.clip.name);
        Assert.True(sound.Looper.isPlaying);
        // A hundred random calls make it all but certain that each variant plays; a variant never
        // chosen fails its count.
        for (int i = 0; i < 100; i++) sound.RandomSparkPlay();
        foreach (string spark in new[] { "SparkOne", "SparkTwo", "SparkThree" }) Assert.True(Count("one shot " + spark + " ") > 0);
        for (int i = 0; i < 100; i++) sound.RandomEnemyKill();
        foreach (string kill in new[] { "enemyOne", "enemyTwo", "enemyThree", "enemyFour" }) Assert.True(Count("one shot " + kill + " ") > 0);

        // Sound and music switch apart. With sound off, one-shots log volume 0 while the Looper
        // plays at 1; after MusicOff and SoundOn the reverse holds.
        sound.SoundOff();
        sound.PlayOneShots(sound.popUp);
        Assert.Equal(1, Count("one shot popUp at volume 0"));
        sound.PlayBackGround(1);
        Assert.Equal(1, Count("Looper plays BGz1 at volume 1"));
        sound.MusicOff();
        sound.SoundOn();
        sound.PlayBackGround(1);
        Assert.Equal(1, Count("Looper plays BGz1 at volume 0"));
        sound.PlayOneShots(sound.popUp);
        Assert.Equal(1, Count("one shot popUp at volume 1"));
    }

    [Fact]
    public void RewardedAdRewardsOnlyAFinishedVideoAndInterstitialsStopOnceAdsAreRemoved()
    {
        int rewards = 0;
        // Only a Finished result calls the reward. Skipped and Failed do not, and the call without
        // a callback shows a video but rewards nothing.
        Advertisement.result = ShowResult.Skipped;
        AdManager.Instance.ShowRewardedVideoAd(() => rewards++);
        Advertisement.result = ShowResult.Failed;
        AdManager.Instance.ShowRewardedVideoAd(() => rewards++);
        Assert.Equal(0, rewards);
        Advertisement.result = ShowResult.Finished;
        AdManager.Instance.ShowRewardedVideoAd(() => rewards++);
        AdManager.Instance.ShowRewardedVideoAd();
        Assert.Equal(1, rewards);

        // One interstitial shows before RemoveAds is set and none after.
        AdManager.Instance.ShowInterstitial();
        AdManager.Instance.RemoveAds = true;
        AdManager.Instance.ShowInterstitial();
        Assert.Equal(1, Count("Advertisement: shows video"));
        // The four earlier calls each logged a rewarded show. With ready false the fifth logs
        // none, so the count stays at four.
        Advertisement.ready = false;
        AdManager.Instance.ShowRewardedVideoAd(() => rewards++);
        Assert.Equal(4, Count("Advertisement: shows rewardedVideo"));
    }

    [Fact]
    public void CameraShakesForTheGivenTimeThenRestsAndScenesSwitchThroughTheEngine()
    {
        // Setting shakeDuration starts a shake that moves the camera. After that half second the
        // position must return exactly to its rest.
        CameraShake shake = Singleton<GameManager>.Instance.cameraShakeScript;
        Vector3 rest = shake.transform.localPosition;
        shake.shakeDuration = 0.5f;
        Do("wait 0.1");
        Assert.NotEqual(rest, shake.transform.localPosition);
        Do("wait 0.5");
        Assert.Equal(rest, shake.transform.localPosition);

        // SwitchSceneAndState must pass the scene name to the engine's level loader, logged
        // exactly once.
        Singleton<GameManager>.Instance.navigationManager.SwitchSceneAndState("ChapterTwo", GameManager.GameState.StartScene);
        Assert.Equal(1, Count("Application: load level ChapterTwo"));
    }
}
