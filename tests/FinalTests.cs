/*
 * Drives the closing screen on the simulated clock and checks three things: the thank-you reveal,
 * the popup closing, and the single burst of end effects. It then checks that the sound, settings
 * and home buttons on that screen start a new round.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FinalTests : Round
{
    const string Thanks = "Thank you so much for treatment.I am feeling so well now. If i feel low again, i will definitely come to your clinic.";

    static string Text => Get("PopupText").GetComponent<Text>().text;

    [Fact]
    public void ThankYouTypesItselfThenTheEndingRunsOnce()
    {
        // Patient 2, so the character sprites come from the Char_2 set.
        Begin("FinalScreen", 2);
        Run("wait 0.9");
        Assert.Equal("Final Screen/Char_2/sprite_1", Sprite("Character"));
        Assert.True(string.IsNullOrEmpty(Text));
        Run("wait 4.1");
        // About five seconds in, the thank-you is only partly typed.
        Assert.InRange(Text.Length, 35, 45);
        Assert.StartsWith("Final Screen/Char_2/sprite_", Sprite("anim"));
        // Output is gathered from here on so the counts below cover the whole ending.
        var output = Run("wait 8");
        Assert.Equal(Thanks, Text);
        Assert.False(Get("CongratesScreen").activeSelf);
        output += Run("wait 2.5");
        Assert.Equal(0, Get("Popup").transform.localScale.x, 2);
        Assert.True(Get("CongratesScreen").activeSelf);
        output += Run("wait 5");
        Clean(output);
        // Each effect fires exactly once, even with five more idle seconds.
        Assert.Equal(1, Count(output, "particles: Sparkles"));
        Assert.Equal(1, Count(output, "sound: congrates_Effect"));
        Assert.Equal(1, Count(output, "ad: alternate interstitial AdFail"));
    }

    [Fact]
    public void MusicSettingsAndHomeStartANewRound()
    {
        Begin();
        Application.LoadLevel("FinalScreen");
        Run("wait 0.1");
        // Set after the scene loads, so the last checks show that Home resets the patient to 1.
        StaticVariables.CharacterSelect = 3;
        Assert.Contains("pause: BackgroundMusic", Run("click SoundButton"));
        Assert.Equal("UI/sound_off", Sprite("SoundButton"));
        Run("click SettingButton\nwait 0.7");
        Assert.Equal(270, At("HomeButton").y, 1);
        var output = Run("click HomeButton\nwait 1.1");
        Clean(output);
        Assert.Contains("scene: SelectionScene", output);
        Assert.Equal(1, StaticVariables.CharacterSelect);
        Assert.Equal(-177, At("Character1").x);
    }
}
