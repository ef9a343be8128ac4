/*
 * Checks the check-up scene GamePlay1 and the path into it. It covers the oxygen, blood pressure,
 * thermometer and stethoscope steps in order, what a locked tray or a missed drop does, the chosen
 * patient's blinking, and the settings, music and home buttons. On reads whether an object's
 * BoxCollider2D is enabled, which marks a drop target as open.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CheckUpTests : Round
{
    static bool On(string name) => Get(name).GetComponent<BoxCollider2D>().enabled;

    [Fact]
    public void FullCheckUpReachesTheBloodDraw()
    {
        Begin("GamePlay1");
        var output = Run("drag TrayOxygenMask to OxygenColl\nwait 1");
        Assert.Contains("sound: oxygen_mask", output);
        Assert.Contains("particles: OxygenLeft\nparticles: OxygenRight", output);
        Assert.Equal("NotMove", Get("TrayOxygenMask").tag);
        Run("wait 2.5");
        Assert.True(Image("smile").enabled);
        Assert.Equal(new Vector3(-212, -468), At("movingOxygenMask"));
        // The next tray and target open only once the mask is done; the one after stays locked.
        Assert.Equal("Untagged", Get("TrayBloodPressure").tag);
        Assert.True(On("BpCollider"));
        Assert.Equal("NotMove", Get("TrayThermometer").tag);
        Assert.False(On("TemperatueColl"));

        output += Run("drag TrayBloodPressure to BpCollider\nwait 3");
        // Midway the cuff reading is an even number under 120; after six more seconds it settles
        // on 120.
        var reading = int.Parse(Get("BPText").GetComponent<Text>().text);
        Assert.True(reading > 0 && reading < 120 && reading % 2 == 0);
        output += Run("wait 6");
        Assert.Equal("120", Get("BPText").GetComponent<Text>().text);
        Assert.Equal(new Vector3(-91, -537), At("movingBpTool"));
        output += Run("drag TrayThermometer to TemperatueColl\nwait 1");
        Assert.Equal(0.7f, Get("thermometerBar").transform.localScale.y, 2);
        output += Run("wait 7\ndrag TraySthetoscope to SthethColl\nwait 2");
        // The stethoscope machine slides in to x 0, and its screen may show either of two health
        // sprites, so both are accepted.
        Assert.Equal(0, At("SthethoscopeMachine").x);
        Assert.Contains(Sprite("MachineScreen"), new[] { "Gameplay_1/statho machine/health_1", "Gameplay_1/statho machine/health_2" });
        output += Run("wait 6");
        Clean(output);
        Assert.Contains("sound: Heart_Beat", output);
        Assert.Contains("scene: GamePlay2", output);
    }

    [Fact]
    public void LockedTrayStaysAndMissedDropReturns()
    {
        Begin("GamePlay1");
        // The blood pressure tray is still locked, so dropping it on its collider leaves the tool
        // at rest and the tray image shown.
        Run("drag TrayBloodPressure to BpCollider");
        Assert.Equal(new Vector3(-91, -537), At("movingBpTool"));
        Assert.True(Image("TrayBloodPressure").enabled);
        // An off-target drop of the open mask tray first swaps the tray image for the moving mask.
        // Within 0.3 s it puts the mask back at rest, shows the tray again, and the tray carries a
        // TweenScale.
        Run("drag TrayOxygenMask by 150 200");
        Assert.True(Image("movingOxygenMask").enabled);
        Assert.False(Image("TrayOxygenMask").enabled);
        Run("wait 0.3");
        Assert.Equal(new Vector3(-212, -468), At("movingOxygenMask"));
        Assert.False(Image("movingOxygenMask").enabled);
        Assert.True(Image("TrayOxygenMask").enabled);
        Assert.NotNull(Get("TrayOxygenMask").GetComponent<TweenScale>());
    }

    [Fact]
    public void ChosenPatientBlinks()
    {
        Begin("GamePlay1", 2);
        // Patient 2 shows Face2; the eyes close by 1.1 s, open 0.4 s later and close again within
        // 1.4 s more.
        Run("wait 1.1");
        Assert.True(Get("Face2").activeSelf);
        Assert.False(Get("Face1").activeSelf);
        Assert.True(Image("EyeClose").enabled);
        Run("wait 0.4");
        Assert.False(Image("EyeClose").enabled);
        Run("wait 1.4");
        Assert.True(Image("EyeClose").enabled);
    }

    [Fact]
    public void TreatmentSettingsMusicAndHome()
    {
        Begin();
        Run("click Play\nwait 1\nclick CharacterName2\nwait 2");
        // Muting pauses the music, shows sound_off and stores 1 under Music.
        Assert.Contains("pause: BackgroundMusic", Run("click SoundButton"));
        Assert.Equal("UI/sound_off", Sprite("SoundButton"));
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Run("click SettingButton");
        Assert.False(Get("SettingButton").GetComponent<Button>().interactable);
        Run("wait 0.7");
        Assert.Equal(140, At("SoundButton").y, 1);
        StaticVariables.handPress = true;
        // Home goes to SelectionScene, keeps CharacterSelect at 1 from clicking CharacterName2,
        // and clears handPress.
        var output = Run("click HomeButton\nwait 0.1");
        Clean(output);
        Assert.Contains("scene: SelectionScene", output);
        Assert.Equal(1, StaticVariables.CharacterSelect);
        Assert.False(StaticVariables.handPress);
    }
}
