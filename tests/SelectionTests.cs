/*
 * Exercises the patient selection screen by starting a scene, advancing time with Run, and reading
 * objects, sprites and saved preferences directly. It covers the greeting's typed reveal and
 * animation, arrow moves between the three patients, choosing a patient, the purchase lock on the
 * third, and the sound, settings and home buttons.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectionTests : Round
{
    const string Greeting = "Hi My name is Roy and i am not feeling well.Please do my blood test and give me a proper treatment.";

    static string Text(string name) => Get(name).GetComponent<Text>().text;
    static bool Interactable(string name) => Get(name).GetComponent<Button>().interactable;
    /// <summary>
    /// The left arrow reads 0 on the first patient and the right arrow reads 0 on the last.
    /// </summary>
    static float Alpha(string name) => Image(name).shownAlpha;

    [Fact]
    public void GreetingTypesItselfWhileThePatientAnimates()
    {
        Begin("SelectionScene");
        Run("wait 1.4");
        Assert.Equal(-177, At("Character1").x);
        Assert.Equal(1, Get("Popup1").transform.localScale.x, 2);
        Assert.Equal(0, Alpha("LeftArrow"));
        Run("wait 3.6");
        Assert.InRange(Text("Text1").Length, 45, 55);
        // With these arguments, this checks that the shown text is a prefix of the full greeting.
        Assert.StartsWith(Text("Text1"), Greeting);
        Assert.StartsWith("Final Screen/Char_1/sprite_", Sprite("anim1"));
        Clean(Run("wait 6"));
        Assert.Equal(Greeting, Text("Text1"));
        // The reveal's end stops the greeting loop: the last frame stays.
        for (int i = 0; i < 10; i++)
        {
            Run("wait 0.3");
            Assert.Equal("Final Screen/Char_1/sprite_6", Sprite("anim1"));
        }
    }

    [Fact]
    public void ArrowsSwapPatientsWithinTheirBounds()
    {
        Begin("SelectionScene");
        // A click at 3 seconds clears the greeting and disables the arrow while the patients move.
        Run("wait 3\nclick RightArrow");
        Assert.True(string.IsNullOrEmpty(Text("Text1")));
        Assert.False(Interactable("RightArrow"));
        Run("wait 0.1");
        // A click while the arrow is disabled plays no sound.
        Assert.DoesNotContain("sound:", Run("click RightArrow\nwait 0.1"));
        Run("wait 1.2");
        Assert.True(Interactable("RightArrow"));
        Assert.Equal(2, StaticVariables.CharacterSelect);
        // After the move, the first patient sits off screen at -900 and the second takes its place
        // at -177.
        Assert.Equal(-900, At("Character1").x);
        Assert.Equal(-177, At("Character2").x);
        Assert.Equal(1, Alpha("LeftArrow"));
        Run("wait 2");
        Assert.StartsWith("Hi My name is Julie", Text("Text2"));
        Run("click RightArrow\nwait 1.3");
        Assert.Equal(0, Alpha("RightArrow"));
        // On the last patient the arrow is hidden and clicking it does nothing, so the choice
        // stays 3.
        Assert.DoesNotContain("sound:", Run("click RightArrow\nwait 0.1"));
        Assert.Equal(3, StaticVariables.CharacterSelect);
        // Two steps left return to the first patient, where the arrows' visibility swaps.
        Run("click LeftArrow\nwait 1.3\nclick LeftArrow\nwait 1.3");
        Assert.Equal(1, StaticVariables.CharacterSelect);
        Assert.Equal(0, Alpha("LeftArrow"));
        Assert.Equal(1, Alpha("RightArrow"));
        Assert.DoesNotContain("sound:", Run("click LeftArrow\nwait 0.1"));
    }

    [Fact]
    public void ChoosingAPatientStartsTheCheckUp()
    {
        Begin("SelectionScene");
        var output = Run("wait 1\nclick CharacterName2\nwait 0.05");
        // Five hundredths of a second after the click, the chosen patient has begun to grow.
        Assert.InRange(Get("Character2").transform.localScale.x, 1.01f, 1.1f);
        output += Run("wait 1.35");
        Clean(output);
        // An interstitial attempt is printed just before the first gameplay scene loads.
        Assert.Contains("ad: alternate interstitial AdFail\nscene: GamePlay1", output);
        Assert.Equal(2, StaticVariables.CharacterSelect);
        Run("wait 0.1");
        Assert.True(Get("Face2").activeSelf);
    }

    [Fact]
    public void PatientThreeStaysLockedUntilThePurchaseIsReported()
    {
        Begin("SelectionScene");
        var output = Run("wait 1\nclick CharacterName3\nclick InAppButton\nwait 2");
        Assert.DoesNotContain("scene:", output);
        Assert.False(Interactable("CharacterName3"));
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockCharacter3"));
        // The product id is taken from the printed refusal instead of being written into the test.
        var sku = Regex.Match(output, "purchase: (\\S+) not paid").Groups[1].Value;
        var selection = Get("Selection").GetComponent<SelectionScene>();
        // A report for a different product leaves the lock in place.
        selection.PurchaseSuccessful("another.item");
        Assert.True(Get("InAppButton").activeSelf);
        selection.PurchaseSuccessful(sku);
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockCharacter3"));
        Assert.False(Get("InAppButton").activeSelf);
        Assert.True(Interactable("CharacterName3"));
        // No further click is sent, yet the first gameplay scene loads with patient 3 chosen.
        Assert.Contains("scene: GamePlay1", Run("wait 1.5"));
        Assert.Equal(3, StaticVariables.CharacterSelect);

        Begin("SelectionScene");
        // Checks that an unlock already saved is honoured when the screen opens.
        PlayerPrefs.SetInt("UnlockCharacter3", 1);
        Run("wait 0.1");
        Assert.False(Get("InAppButton").activeSelf);
        Assert.True(Interactable("CharacterName3"));
    }

    [Fact]
    public void SoundButtonTogglesTheMusicAndItsSavedSetting()
    {
        Begin();
        Run("click Play\nwait 1");
        Assert.Contains("pause: BackgroundMusic", Run("click SoundButton"));
        Assert.Equal("UI/sound_off", Sprite("SoundButton"));
        // A saved Music value of 1 means off and 0 means on.
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.Contains("play: BackgroundMusic", Run("click SoundButton"));
        Assert.Equal("UI/sound_on", Sprite("SoundButton"));
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));

        Begin("SelectionScene");
        PlayerPrefs.SetInt("Music", 1);
        Run("wait 0.1");
        Assert.Equal("UI/sound_off", Sprite("SoundButton"));
    }

    [Fact]
    public void SettingButtonSlidesTheMenuOutAndBack()
    {
        Begin("SelectionScene");
        Run("click SettingButton");
        // The button stays disabled during the slide, so the immediate second click is ignored and
        // the menu ends open.
        Assert.False(Interactable("SettingButton"));
        Run("click SettingButton\nwait 0.7");
        Assert.True(Interactable("SettingButton"));
        Assert.Equal(270, At("HomeButton").y, 1);
        Assert.Equal(140, At("SoundButton").y, 1);
        Clean(Run("click SettingButton\nwait 0.7"));
        // A third click slides both buttons back up to 400 and removes the tween.
        Assert.Equal(400, At("HomeButton").y, 1);
        Assert.Equal(400, At("SoundButton").y, 1);
        Assert.Null(Get("HomeButton").GetComponent<TweenPosition>());
    }

    [Fact]
    public void HomeGoesBackToTheMenuWithFreshMusic()
    {
        Begin();
        Run("click Play\nwait 1");
        var output = Run("click HomeButton\nwait 0.1");
        Assert.Contains("scene: MainMenu\nplay: BackgroundMusic", output);
        // Returning home plays the music again without creating a second music object.
        Assert.Single(Engine.Objects, o => o.name == "BackgroundMusic");
    }
}
