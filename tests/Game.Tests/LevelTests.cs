/*
 * Plays the first chapter's levels through scripted input and checks the game's state at set
 * moments of simulated time. Each test drives the game with Do commands: taps on named buttons,
 * waits in seconds, and touches between two named objects. It reads the current screen through
 * Top<T> and asserts on that screen's fields, on PlayerPrefs values, on the saved prefs file and
 * on counts of logged lines. The shared GameManager singleton carries lives, shake and lightning
 * flags across screens. Prefs that a test depends on are set before the level starts.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Play
{
    /// <summary>
    /// The singleton outlives screens, so sufiLife and the lightning flags read here reflect every
    /// screen visited so far.
    /// </summary>
    static GameManager Game { get { return Singleton<GameManager>.Instance; } }

    /// <summary>
    /// An enemy or minion counts as live while its BoxCollider2D is enabled; the tests detect
    /// spawns and kills by this flag alone.
    /// </summary>
    static bool Enabled(GameObject go) { return go.GetComponent<BoxCollider2D>().enabled; }

    [Fact]
    public void LevelOneIntroPlaysTheDialogueInTurnThenStartsTheTutorial()
    {
        Do("tap OnNextButtonPress", "tap OnPlayButtonPress", "wait 0.5", "tap ChapterOneButtonPress");
        GamePlay level = Top<GamePlay>();
        // Times add up from the chapter tap: the heading at 1.6 s, the shake at 3.6 s, the demon's
        // line at 6.1 s, the sufi's at 14.1 s, the laugh at 21.6 s, the shield still hidden at
        // 29.6 s and shown at 34.2 s.
        Do("wait 1.6");
        Assert.Equal("Greed", level.heading.GetComponent<Text>().text);
        Do("tap buttonShield");
        // The stock stays at 3, so a shield tap during the intro costs nothing.
        Assert.Equal(3, PlayerPrefs.GetInt("shield"));
        Do("wait 2");
        Assert.True(Game.cameraShakeScript.shakeDuration > 3);
        Do("wait 2.5");
        Assert.StartsWith("As long as greed", level.demonText.text);
        Assert.Equal("", level.sufiText.text);
        Do("wait 8");
        Assert.StartsWith("You will find", level.sufiText.text);
        Do("wait 7.5");
        Assert.StartsWith("Ha Ha Ha", level.demonText.text);
        Do("wait 8");
        Assert.False(level.shield.activeSelf);
        Do("wait 4.6");
        Assert.True(level.shield.activeSelf);
        Assert.Equal("BGz1", Singleton<SoundManager>.Instance.Looper.clip.name);
        Assert.True(level.buttonShield.GetComponent<SpriteButton>().enabled);
        // Four tutorial tasks remain once the intro ends.
        Assert.Equal(4, level.tutCounter);
    }

    [Fact]
    public void TutorialCountsEachTaskOnceFreeOfStockAndEndsOnlyAtZero()
    {
        StartLevelOne();
        GamePlay level = Top<GamePlay>();
        Assert.Equal(4, level.tutCounter);
        // Two full left presses lower the counter only once, from 4 to 3.
        Do("tap rotateLeftDown", "tap rotateLeftUp", "tap rotateLeftDown", "tap rotateLeftUp");
        Assert.Equal(3, level.tutCounter);
        // Holding the right button for half a second turns the shield past 30 degrees and counts
        // the second task, leaving 2.
        Do("tap rotateRightDown", "wait 0.5", "tap rotateRightUp");
        Assert.Equal(2, level.tutCounter);
        Assert.True(level.shield.transform.localEulerAngles.z > 30);
        Do("tap buttonLigthing");
        Assert.Equal(1, level.tutCounter);
        Assert.True(level.LightingHit.activeSelf);
        // GreedTutOne reads 1 while the tutorial runs and is 0 once it ends, as checked below.
        Assert.Equal(1, PlayerPrefs.GetInt("GreedTutOne"));
        Assert.NotEqual("Tutorial Finish", level.heading.GetComponent<Text>().text);

        Do("tap buttonShield");
        Assert.Equal(0, level.tutCounter);
        Assert.Equal("Tutorial Finish", level.heading.GetComponent<Text>().text);
        Assert.Equal(0, PlayerPrefs.GetInt("GreedTutOne"));
        // Both stocks are still 3 after the tutorial used shield and lightning, so tutorial uses
        // are free.
        Assert.Equal(3, PlayerPrefs.GetInt("shield"));
        Assert.Equal(3, PlayerPrefs.GetInt("blast"));
        Assert.Equal(0, level.WaveCounter);
        // The first wave is announced 3.3 s after the tutorial ends.
        Do("wait 3.3");
        Assert.Equal(1, level.WaveCounter);
        Assert.Equal("Wave One", level.info.GetComponent<Text>().text);
    }

    [Fact]
    public void LightningSpendsOneBlastPerStrikeAndShieldOneStockPerUse()
    {
        // GreedTutOne starts at 0, the value the finished tutorial leaves.
        PlayerPrefs.SetInt("GreedTutOne", 0);
        StartLevelOne();
        GamePlay level = Top<GamePlay>();
        GameObject first = Obj("enemyLevelOne/0"), second = Obj("enemyLevelOne/1");
        // Two quick lightning taps spend one blast (3 to 2), and exactly one of the two touched
        // enemies is struck, hence the XOR.
        Do("touch enemyLevelOne/0 bg", "touch enemyLevelOne/1 bg", "tap buttonLigthing", "tap buttonLigthing");
        Assert.Equal(2, PlayerPrefs.GetInt("blast"));
        Assert.Equal("2", level.blastCount.text);
        Assert.True(Enabled(first) ^ Enabled(second));
        Do("wait 0.6");
        Assert.False(level.LightingHit.activeSelf);
        // After the 0.6 s effect ends, a fresh tap spends again (2 to 1), leaves neither enemy
        // live and clears the pressed flag.
        Do("tap buttonLigthing");
        Assert.Equal(1, PlayerPrefs.GetInt("blast"));
        Assert.False(Enabled(first) || Enabled(second));
        Assert.False(Game.isLightingButtonPress);

        Do("wait 0.6");
        // With no blast left, a tap spends nothing and shows no strike.
        PlayerPrefs.SetInt("blast", 0);
        Do("tap buttonLigthing");
        Assert.Equal(0, PlayerPrefs.GetInt("blast"));
        Assert.False(level.LightingHit.activeSelf);

        Do("tap buttonShield");
        Assert.Equal(2, PlayerPrefs.GetInt("shield"));
        Assert.Equal("2", level.shieldCount.text);
        Assert.True(level.shieldTwo.activeSelf);
        // The shield is still up 4 s after use, so a tap then is refused (stock stays 2); at 4.5 s
        // it is accepted (2 to 1).
        Do("wait 4", "tap buttonShield");
        Assert.Equal(2, PlayerPrefs.GetInt("shield"));
        Do("wait 0.5", "tap buttonShield");
        Assert.Equal(1, PlayerPrefs.GetInt("shield"));
        Do("wait 4.6");
        PlayerPrefs.SetInt("shield", 0);
        Do("tap buttonShield");
        Assert.Equal(0, PlayerPrefs.GetInt("shield"));
        // Only the two paid shield uses played the shield sound; the refused and empty taps did
        // not.
        Assert.Equal(2, Count("one shot sheild "));
    }

    [Fact]
    public void WavesSendSingleEnemiesThenOppositePairsThenTheBossBreaksTheShield()
    {
        PlayerPrefs.SetInt("GreedTutOne", 0);
        StartLevelOne();
        GamePlay level = Top<GamePlay>();
        // Slot and time lists start with the state at level start, so index 0 is not a spawn.
        var slots = new List<int> { level.randomPosition };
        var times = new List<double> { Engine.now };
        int counter = level.WaveCounter, step = level.level;
        // Colliders are switched off after each spawn, so any collider found enabled later marks a
        // new spawn.
        foreach (GameObject enemy in level.enemyLevelOne) enemy.GetComponent<BoxCollider2D>().enabled = false;
        // The loop steps frame by frame until the level counter reaches 3, with 200 s of simulated
        // time as a cap.
        while (level.level < 3 && Engine.now < 200)
        {
            if (level.WaveCounter != counter || level.level != step)
            {
                counter = level.WaveCounter;
                step = level.level;
                if (counter > 0)
                {
                    var spawned = new List<int>();
                    for (int i = 0; i < 6; i++) if (Enabled(level.enemyLevelOne[i])) spawned.Add(i);
                    int slot = step < 2 ? level.randomPosition : level.randomPositionD;
                    // Below step 2 one enemy appears at randomPosition; from step 2 a pair appears
                    // at slot and 5 - slot, e.g. slot 1 gives enemies 1 and 4.
                    Assert.Equal(step < 2 ? new[] { slot } : new[] { slot, 5 - slot }, spawned.ToArray());
                    slots.Add(slot);
                    times.Add(Engine.now);
                    foreach (GameObject enemy in level.enemyLevelOne) enemy.GetComponent<BoxCollider2D>().enabled = false;
                }
                if (step == 1 && counter == 0) Assert.Equal("Wave Two", level.info.GetComponent<Text>().text);
            }
            Engine.Frame(Scene.FrameTime);
        }
        // Forty entries are the starting state plus 39 spawns.
        Assert.Equal(40, slots.Count);
        for (int i = 1; i < slots.Count; i++)
        {
            // Consecutive slots never repeat, except at index 20.
            if (i != 20) Assert.NotEqual(slots[i - 1], slots[i]);
            // Spawns come 2.5 s apart to one decimal place, except at the first entry and at
            // indexes 10 and 20.
            if (i > 1 && i != 10 && i != 20) Assert.Equal(2.5, times[i] - times[i - 1], 1);
        }
        Assert.Equal("Wave Four", level.info.GetComponent<Text>().text);
        Do("wait 6.5");
        // 6.5 s after wave four is announced, the boss has broken the shield: its first layer is
        // hidden and the break sound played once.
        Assert.False(level.shield.transform.Find("ShieldOne").GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(1, Count("one shot sheildBroken "));

        // 200 draws check that both random pickers never return the slot they are given.
        for (int i = 0; i < 200; i++)
        {
            int last = level.prevPosition, lastD = level.prevPositionD;
            Assert.NotEqual(last, level.RandomPosition(last));
            Assert.NotEqual(lastD, level.RandomPositionDiagonal(lastD));
        }
    }

    [Fact]
    public void ShieldHitScoresOnceFadesTheEnemyAndHidesAMinionsShine()
    {
        StartLevelOne();
        GamePlay level = Top<GamePlay>();
        GameObject enemy = Obj("enemyLevelOne/0");
        // One shield hit adds 1 to the score, writes score=1 to the prefs file and shows "-1".
        // After 1.1 s the enemy is inactive and fully faded.
        Do("touch shield enemyLevelOne/0", "wait 1.1");
        Assert.Equal(1, PlayerPrefs.GetInt("score"));
        Assert.Contains("score=1", File.ReadAllLines(prefsFile));
        Assert.Equal("-1", level.coinCollect.text);
        Assert.False(Enabled(enemy));
        Assert.Equal(0f, enemy.GetComponent<SpriteRenderer>().color.a);

        GameObject minion = Obj("dementusMenion/2");
        // The test enables the minion's collider itself before touching it.
        minion.GetComponent<BoxCollider2D>().enabled = true;
        Do("touch shield dementusMenion/2", "wait 1");
        Assert.Equal(2, PlayerPrefs.GetInt("score"));
        Assert.Equal("-2", level.coinCollect.text);
        Assert.False(minion.transform.Find("shine").gameObject.activeSelf);
        Assert.False(Enabled(minion));
    }

    [Fact]
    public void EachAuraHitCostsALifeAndEverySecondGameOverShowsAnInterstitial()
    {
        // The score is preset to 5 so the game-over text can be checked as "5".
        PlayerPrefs.SetInt("score", 5);
        StartLevelOne();
        GamePlay level = Top<GamePlay>();
        // Losing aura 2 drops sufiLife from 2 to 1, darkens the third life icon and arms aura 1's
        // collider.
        Do("touch enemyLevelOne/0 sufiAura/2");
        Assert.Equal(1, Game.sufiLife);
        Assert.True(Game.cameraShakeScript.shakeDuration > 0);
        Assert.False(level.lifeCount[2].transform.Find("on").gameObject.activeSelf);
        Assert.True(level.sufiAura[1].GetComponent<EdgeCollider2D>().enabled);
        // A second touch on the already lost aura 2 only hides it and costs no life.
        Do("wait 0.7", "touch enemyLevelOne/1 sufiAura/2", "wait 0.5");
        Assert.False(level.sufiAura[2].activeSelf);
        Assert.Equal(1, Game.sufiLife);
        Do("touch enemyLevelOne/2 sufiAura/1", "wait 0.7");
        Assert.Equal(0, Game.sufiLife);
        // Once lives reach 0, a hit on the last aura ends the game: enemy 5 is hidden and the
        // third vibration is logged.
        Do("touch enemyLevelOne/3 sufiAura/0");
        Assert.False(level.enemyLevelOne[5].activeSelf);
        Assert.Equal(3, Count("Handheld: vibrate"));
        // The popup appears between 1.8 s and 2.1 s after the final hit.
        Do("wait 1.8");
        Assert.False(level.gameOverPopUp.activeSelf);
        Do("wait 0.3");
        Assert.True(level.gameOverPopUp.activeSelf);
        Assert.Equal("5", level.gameOverText.text);
        Assert.Equal(1, Count("one shot greedPrevail "));
        // The first game over shows no ad; the second, after a restart, shows one.
        Assert.Equal(0, Count("Advertisement: shows video"));

        Do("tap OnRestartButtonPress");
        Assert.Equal(GameManager.GameState.GamePlayC1_L1, Peek);
        Assert.NotSame(level, Program.Top);
        // The restarted level is a new GamePlay with lives back to 2, so three hits (aura 2, then
        // 1, then 0) end it again.
        Do("touch enemyLevelOne/0 sufiAura/2", "wait 0.7", "touch enemyLevelOne/1 sufiAura/1", "wait 0.7", "touch enemyLevelOne/2 sufiAura/0", "wait 2.1");
        Assert.True(Top<GamePlay>().gameOverPopUp.activeSelf);
        Assert.Equal(1, Count("Advertisement: shows video"));
        Do("tap OnHomeButtonPress");
        Assert.Equal(GameManager.GameState.StartScene, Peek);
        // Going home resets sufiLife to 2.
        Assert.Equal(2, Game.sufiLife);
    }

    [Fact]
    public void TheExtraLifeFromTheStoreGivesFiveAurasBeforeGameOver()
    {
        // The score of 2000 pays for the store's extra life, which arms aura 4 instead of aura 2.
        PlayerPrefs.SetInt("score", 2000);
        Do("tap OnNextButtonPress", "tap OnStoreButtonPress", "tap OnLifeTickPress", "tap OnCrossButtonPress", "tap OnPlayButtonPress", "wait 0.5", "tap ChapterOneButtonPress");
        GamePlay level = Top<GamePlay>();
        Assert.True(level.sufiAura[4].GetComponent<EdgeCollider2D>().enabled);
        Assert.False(level.sufiAura[2].GetComponent<EdgeCollider2D>().enabled);
        // Hits on auras 4, 3, 2 and 1 (enemies 4 to 1) bring sufiLife to 0 without ending the
        // game; the fifth hit, on aura 0, ends it.
        for (int aura = 4; aura > 0; aura--)
            Do("touch enemyLevelOne/" + (aura % 6) + " sufiAura/" + aura, "wait 0.7");
        Assert.Equal(0, Game.sufiLife);
        Assert.False(level.gameOverPopUp.activeSelf);
        Do("touch enemyLevelOne/5 sufiAura/0", "wait 2.1");
        Assert.True(level.gameOverPopUp.activeSelf);
    }

    [Fact]
    public void BossFightEndsOnTheThirdPalmHitAndUnlocksLevelTwo()
    {
        PlayerPrefs.SetInt("GreedTutOne", 0);
        StartLevelOne();
        GamePlay level = Top<GamePlay>();
        GameObject tutorial = level.dementusMenion[3];
        // This waits up to 130 s for minion 3, the boss tutorial, to become live.
        WaitUntil(() => Enabled(tutorial), 130);
        Assert.True(tutorial.transform.Find("Heading").gameObject.activeSelf);
        // Two taps finish that tutorial: GreedTutTwo becomes 0 and its line is logged once.
        Do("tap dementusMenion/3", "tap dementusMenion/3");
        Assert.Equal(0, PlayerPrefs.GetInt("GreedTutTwo"));
        Assert.Equal(1, Count("yoyo am here again boom"));

        for (int hit = 1; hit <= 3; hit++)
        {
            // Each round waits up to 40 s for the palm button; randomMenion stays within 3 to 6
            // inclusive.
            WaitUntil(() => level.buttonPawm.GetComponent<SpriteButton>().enabled, 40);
            Assert.InRange(level.randomMenion, 3, 6);
            if (hit == 1)
            {
                // In the first round the test also clicks the one live minion, which is then
                // disabled.
                GameObject minion = System.Array.Find(level.dementusMenion, Enabled);
                Engine.Click(minion);
                Assert.False(Enabled(minion));
            }
            Do("tap buttonPawm", "wait 2");
            // Each palm hit lowers the boss's lives to 2, then 1, then 0.
            Assert.Equal(3 - hit, level.dementusLifeCount);
        }
        Assert.Equal(1, Count("I am at the end now"));
        Assert.Equal(1, PlayerPrefs.GetInt("chapOne"));
        Do("wait 10.5");
        // After 10.5 s the prefs file holds chapOne=2.
        Assert.Contains("chapOne=2", File.ReadAllLines(prefsFile));
        Do("tap NextButtonPress");
        Assert.Equal(GameManager.GameState.Loading, Peek);
    }

    [Fact]
    public void LoadingTurnsItsRingsThenOpensLevelTwoAfterSixSeconds()
    {
        // The level's Next button is tapped at once, without playing the level.
        Do("tap OnNextButtonPress", "tap OnPlayButtonPress", "wait 0.5", "tap ChapterOneButtonPress", "tap NextButtonPress");
        Loading loading = Top<Loading>();
        Assert.Equal(1, Count("one shot loading "));
        Do("wait 1");
        // After 1 s the two rings have turned in opposite directions; the negative angle relies on
        // the stub's unwrapped Rotate.
        Assert.True(loading.ringOne.transform.localEulerAngles.z > 4);
        Assert.True(loading.ringTwo.transform.localEulerAngles.z < -4);
        // The level-two switch happens between 5.8 s and 6.1 s.
        Do("wait 4.8");
        Assert.Equal(GameManager.GameState.Loading, Peek);
        Do("wait 0.3");
        Assert.Equal(GameManager.GameState.GamePlayC1_L2, Peek);
    }

    [Fact]
    public void LevelTwoScoresHidesSwordsTakesLivesAndEndsInGameOver()
    {
        // chapOne at 2 lets the first chapters button open level two, a GamePlayOne.
        PlayerPrefs.SetInt("chapOne", 2);
        Do("tap OnNextButtonPress", "tap OnPlayButtonPress", "wait 0.5", "tap chapters/0");
        GamePlayOne level = Top<GamePlayOne>();
        Do("touch shield enemyLevelOne/0");
        Assert.Equal(1, PlayerPrefs.GetInt("score"));
        Assert.Equal("-1", level.coinCollect.text);
        // A shield hit on enemy 0 hides all three of its swords.
        foreach (string sword in new[] { "0", "1", "2" })
            Assert.False(Obj("enemyLevelOne/0/0_Enemy/" + sword + "/sword").activeSelf);

        // The test arms lightning by hand: the pressed flag is on and BlastClick is off.
        Game.isLightingButtonPress = true;
        Game.BlastClick = false;
        // Touching the sufi's body with enemy 4 clears the pressed flag, sets BlastClick and hides
        // one sword.
        Do("touch enemyLevelOne/4 sufiBody", "wait 0.6");
        Assert.False(Game.isLightingButtonPress);
        Assert.True(Game.BlastClick);
        Assert.False(Obj("enemyLevelOne/4/4_Enemy/1/sword").activeSelf);

        Do("touch enemyLevelOne/1 sufiAura/2", "wait 0.7");
        Assert.Equal(1, Game.sufiLife);
        Assert.False(level.lifeCount[2].transform.Find("on").gameObject.activeSelf);
        Do("touch enemyLevelOne/2 sufiAura/1", "wait 0.7", "touch enemyLevelOne/3 sufiAura/0");
        Assert.False(level.enemyLevelOne[5].activeSelf);
        // Unlike level one, losing lives here logs no vibration.
        Assert.Equal(0, Count("Handheld: vibrate"));
        Do("wait 2.1");
        Assert.True(level.gameOverPopUp.activeSelf);
        // The single earlier shield hit leaves the game-over score at "1".
        Assert.Equal("1", level.gameOverText.text);
        Assert.Equal(1, Count("one shot envyPrevail "));
    }
}
