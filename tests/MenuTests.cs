/*
 * Checks the main menu by advancing the simulated clock and reading printed output: its staged
 * intro timing, its saved music setting, the Play transition, its link buttons and its
 * interstitial caching.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Round
{
    /// <summary>
    /// True while the named object's position tween is running.
    /// </summary>
    static bool Sliding(string name) => Get(name).GetComponent<TweenPosition>().enabled;

    [Fact]
    public void MenuOpensWithFadeMusicAndButtonsInTurn()
    {
        Begin();
        var output = Run("wait 0.75");
        Assert.Contains("play: BackgroundMusic", output);
        Assert.False(Get("Fade").activeSelf);
        Assert.False(Sliding("Character"));
        // The character's slide starts between 0.75 and 0.85 seconds, and Play's between 0.85 and
        // 1.15.
        Run("wait 0.1");
        Assert.True(Sliding("Character"));
        Assert.False(Sliding("Play"));
        Run("wait 0.3");
        Assert.True(Sliding("Play"));
        Assert.False(Sliding("RateAppButton"));
        Clean(Run("wait 0.3"));
        Assert.True(Sliding("RateAppButton") && Sliding("MoreAppButton"));
        Run("wait 0.5");
        Assert.Equal(-200, At("Play").y);
    }

    [Fact]
    public void SavedMusicSettingPausesTheMusic()
    {
        Begin();
        // Set after Begin, so the menu must read the setting once the run starts.
        PlayerPrefs.SetInt("Music", 1);
        var output = Run("wait 0.1");
        Assert.Contains("pause: BackgroundMusic", output);
        Assert.DoesNotContain("play: BackgroundMusic", output);
    }

    [Fact]
    public void PlayFadesIntoSelectionKeepingTheMusic()
    {
        Begin();
        var output = Run("wait 1\nclick Play\nwait 0.4");
        Assert.Contains("sound: buttonSound", output);
        Assert.DoesNotContain("scene: SelectionScene", output);
        // The scene change comes more than 0.4 and at most 0.6 seconds after the click.
        output = Run("wait 0.2");
        Assert.Contains("scene: SelectionScene", output);
        // The menu's objects are gone, but the music keeps playing across the change.
        Assert.Null(GameObject.Find("Play"));
        Assert.True(GameObject.Find("BackgroundMusic").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void LinksOpenTheirUrls()
    {
        Begin();
        var output = Run("wait 1\nclick RateAppButton\nclick MoreAppButton\nclick PrivacyButton\nwait 0.1");
        Clean(output);
        Assert.Contains("url: https://apps.example/rate-app\n", output);
        Assert.Contains("url: https://apps.example/more-apps\n", output);
        Assert.Contains("url: http://studio.example/privacy.html\n", output);
        // Three clicks give only two button sounds, so one of the link buttons opens its page
        // silently.
        Assert.Equal(2, Count(output, "sound: buttonSound"));
    }

    [Fact]
    public void InterstitialIsCachedEachSecondAndNeverShown()
    {
        Begin();
        var output = Run("wait 3.05");
        // One cache request per elapsed second, so 3.05 seconds gives three.
        Assert.Equal(3, Count(output, "ad: chartboost cache interstitial Default"));
        Assert.DoesNotContain("show interstitial", output);
    }
}
