/*
 * Plays the blood-draw scene GamePlay2 through scripted drags, clicks, rubs and waits, then checks
 * sprites, tags, images, positions and the sound and scene lines in the output. The whole-draw
 * test keeps the steps in order, because each tray stays tagged NotMove until the step before it
 * ends. The other tests start partway, either by replaying the belt steps or by setting
 * StaticVariables flags. The second argument of Begin picks the patient, as the char_2_hand and
 * char_3_hand sprites show.
 */
using Xunit;

public class BloodDrawTests : Round
{
    [Fact]
    public void WholeBloodDrawReachesTheBloodTest()
    {
        Begin("GamePlay2", 2);
        var output = Run("drag BeltTray to movingBelt2");
        Assert.Contains("sound: Belt_place", output);
        Assert.Equal("NotMove", Get("BeltTray").tag);
        output += Run("drag movingBelt1 by 60 0");
        Assert.True(Image("movingBelt2").enabled);
        Assert.True(Image("TapHere").enabled);
        output += Run("click Character\nwait 2");
        Assert.Equal("Gameplay_2/char_2_hand/5", Sprite("Character"));
        Assert.True(Image("Veins").enabled);
        Assert.Equal("Untagged", Get("CottonTray").tag);
        // A single rub command produces 34 Rub_Sound lines, which is the number the cotton test
        // below pins as the unlock point.
        output += Run("RUB CottonTray\nwait 1");
        Assert.Equal(34, Count(output, "sound: Rub_Sound"));
        Assert.Equal("Untagged", Get("SyrengeTray").tag);
        output += Run("drag SyrengeTray to SyrengeColl\nwait 3.5");
        Assert.Contains("sound: Pain", output);
        Assert.Equal("Untagged", Get("BloodBottleTray").tag);
        Assert.True(Image("Pain").enabled);
        output += Run("wait 2.5\ndrag BloodBottleTray to BloodBottleColl\nwait 2");
        Assert.Contains("sound: Blood_fill", output);
        Assert.Equal("Gameplay_2/syrenge2", Sprite("movingSyrenge"));
        // After three more seconds the bottle shows its last fill sprite and the syringe its empty
        // one, and the bag and Tool1 stand at x -150 and y -800.
        output += Run("wait 3");
        Assert.Equal("Gameplay_2/blood_bottle_sprite/blood_bottle_8", Sprite("movingBloodBottle"));
        Assert.Equal("Gameplay_2/syrenge", Sprite("movingSyrenge"));
        Assert.Equal(-150, At("Medicine_bag").x, 1);
        Assert.Equal(-800, At("Tool1").y, 1);
        output += Run("drag movingBloodBottle to Medicine_bag\nwait 3");
        Assert.Equal(0.7f, Get("movingBloodBottle").transform.localScale.x, 2);
        Assert.Equal("movingBloodBottle", Get("Medicine_bag").transform.parent.name);
        output += Run("drag movingSyrenge by 0 -60\nwait 1");
        Assert.Equal(-500, At("movingSyrenge").x, 1);
        Assert.True(Image("TapHere").enabled);
        output += Run("click Character\nwait 2");
        Assert.Equal("Gameplay_2/char_2_hand/1", Sprite("Character"));
        Assert.Equal(0, Image("Veins").shownAlpha);
        // The scene change is bracketed: it must not come within 1.4 s of dragging the belt back,
        // and GamePlay3 must be reached by 2.1 s.
        output += Run("drag movingBelt2 by -60 0\nwait 1.4");
        Assert.DoesNotContain("scene:", output);
        output += Run("wait 0.7");
        Clean(output);
        Assert.Contains("scene: GamePlay3", output);
    }

    [Fact]
    public void CottonNeedsThirtyFourRubs()
    {
        Begin("GamePlay2", 3);
        Run(Belt);
        Assert.Equal("Gameplay_2/char_3_hand/5", Sprite("Character"));
        // After 33 rubs the syringe tray is still locked; one more unlocks it, and
        // StaticVariables.CottonAlpha then reads 0.
        Run("RUB CottonTray\nwait 1", 33);
        Assert.Equal(0.99f, Image("CottonMedicine").shownAlpha, 2);
        Assert.Equal("NotMove", Get("SyrengeTray").tag);
        Run("RUB CottonTray\nwait 1", 1);
        Assert.Equal("Untagged", Get("SyrengeTray").tag);
        Assert.Equal(0, StaticVariables.CottonAlpha);
    }

    [Fact]
    public void TapShowsTheVeinsBeforeItHidesThem()
    {
        Begin("GamePlay2");
        StaticVariables.handPress = true;
        StaticVariables.VeinHide = true;
        Run("click Character\nwait 2");
        Assert.True(Image("Veins").enabled);
        Assert.Equal(1, Image("Veins").shownAlpha);
        Assert.False(StaticVariables.beltShrinkEnable);
        Run("click Character\nwait 2");
        Assert.Equal(0, Image("Veins").shownAlpha);
        Assert.True(StaticVariables.beltShrinkEnable);
    }
}
