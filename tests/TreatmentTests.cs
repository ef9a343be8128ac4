/*
 * Plays the last treatment scene for patient 1 step by step. It checks that the injection is
 * blocked until the skin is rubbed, then that it fills, is injected, and leads to the final
 * screen.
 */
using Xunit;

public class TreatmentTests : Round
{
    [Fact]
    public void WholeTreatmentReachesTheFinalScreen()
    {
        Begin("GamePlay4");
        var output = Run("drag InjectionTray to MedicineTray\n" + Belt);
        // Dragging the injection before rubbing does nothing, and the medicine tray stays dimmed.
        Assert.False(Get("movingInjection2").activeSelf);
        Assert.Equal("Untagged", Get("CottonTray2").tag);
        Assert.Equal(0.5f, Image("MedicineTray").color.r, 1);
        output += Run("RUB CottonTray2\nwait 1");
        Assert.Equal(1, Image("MedicineTray").color.r);
        Assert.Equal("Untagged", Get("InjectionTray").tag);
        output += Run("drag InjectionTray to MedicineTray\nwait 2");
        Assert.True(Get("movingInjection2").activeSelf);
        Assert.False(Image("InjectionTray").enabled);
        Assert.Contains("sound: injection_bottle", output);
        output += Run("drag injectionHandle by 0 600\nwait 1");
        // A 600-unit drag leaves the handle near -59, so its travel is limited.
        Assert.InRange(At("injectionHandle").y, -59.25f, -58);
        Assert.Equal(0, Get("movingInjection2").transform.angle, 1);
        Assert.True(Get("InjectionColl").GetComponent<UnityEngine.BoxCollider2D>().enabled);
        output += Run("drag movingInjection2 to InjectionColl\ndrag injectionHandle by 0 600\nwait 1");
        Assert.InRange(At("injectionHandle").y, 63, 64.25f);
        // The second push empties the injection: it hides, and the tray image and tap hint return.
        Assert.False(Get("movingInjection2").activeSelf);
        Assert.True(Image("InjectionTray").enabled);
        Assert.True(Image("TapHere").enabled);
        output += Run("click Character\nwait 2");
        Assert.Equal("Gameplay_2/char_1_hand/1", Sprite("Character"));
        output += Run("drag movingBelt2 by -60 0\nwait 2.1");
        Clean(output);
        // The final screen loads right after these two printed lines, within 2.1 seconds of moving
        // the belt away.
        Assert.Contains("No:5\nad: unity ads initialize YOUR_UNITY_ADS_GAME_ID\nscene: FinalScreen", output);
    }
}
