using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void FirstLaunchWritesEachDefaultOnceAndKeepsSavedValues()
    {
        Assert.Equal(GameManager.GameState.Intro, Peek);
        Assert.Equal(3, PlayerPrefs.GetInt("shield"));
        Assert.Equal(3, PlayerPrefs.GetInt("blast"));
        Assert.Equal(1, PlayerPrefs.GetInt("chapOne"));
        Assert.Equal(1, PlayerPrefs.GetInt("GreedTutOne"));
        Assert.Equal(0, PlayerPrefs.GetInt("VideoIntro"));
        Assert.True(PlayerPrefs.HasKey("score") && PlayerPrefs.HasKey("life") && PlayerPrefs.HasKey("RA"));
        Assert.Contains("shield=3", File.ReadAllLines(prefsFile));

        PlayerPrefs.SetInt("shield", 7);
        PlayerPrefs.Save();
        Scene.Load();
        Assert.Equal(7, PlayerPrefs.GetInt("shield"));
        Assert.Equal(GameManager.GameState.Intro, Peek);
    }
}
