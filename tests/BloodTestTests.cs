/*
 * Checks the blood-test scene GamePlay3: filling the syringe and emptying it into the glass,
 * loading the machine, the blood view with its joystick-moved mask, and the buttons that leave it.
 * Handle reads the plunger's y, which is the main measure. Some tests set StaticVariables flags to
 * start mid-step, and ranges 1.25 wide allow one plunger step past a stop.
 */
using UnityEngine;
using Xunit;

public class BloodTestTests : Round
{
    static float Handle => At("injectionHandle").y;

    [Fact]
    public void SyringeIsFilledThenEmptiedIntoTheGlass()
    {
        Begin("GamePlay3");
        // A drop on nothing sends the syringe back to its rest point (99, 10) within 0.3 s, and it
        // ends there again after emptying.
        var output = Run("drag movingInjection by 100 100\nwait 0.3");
        Assert.Equal(new Vector3(99, 10), At("movingInjection"));
        output += Run("drag glass by 50 50");
        Assert.Equal(new Vector3(-132, 28), At("glass"));
        output += Run("drag movingInjection to StandBottle\nwait 1.2");
        Assert.Contains("sound: injection_bottle", output);
        Assert.Equal(new Vector3(-95, 510), At("movingInjection"));
        // Pulling the handle 600 fills the syringe: the fluid scale reaches 0.97 and the glass
        // collider turns on for the next drop.
        output += Run("drag injectionHandle by 0 600\nwait 1.1");
        Assert.Contains("play: InjectionSound", output);
        Assert.InRange(Handle, -59.25f, -58);
        Assert.Equal(0.97f, Get("injectionFluid").transform.localScale.y, 2);
        Assert.Equal(560, At("movingInjection").y, 1);
        Assert.True(Get("glass").GetComponent<BoxCollider2D>().enabled);
        output += Run("drag movingInjection to glass\ndrag injectionHandle by 0 -600\nwait 0.6");
        Assert.InRange(Handle, 63, 64.25f);
        Assert.Equal(0, Get("injectionFluid").transform.localScale.y, 2);
        Assert.Equal(0.97f, Get("blood").transform.localScale.x, 2);
        Assert.Equal(new Vector3(99, 10), At("movingInjection"));
        Assert.Equal(90, Get("movingInjection").transform.angle, 1);
        Assert.Equal("Untagged", Get("glass").tag);
        Clean(output);
    }

    [Fact]
    public void GlassIntoTheMachineOpensTheBloodView()
    {
        Begin("GamePlay3");
        Get("glass").tag = "Untagged";
        Run("drag glass to machineGlass");
        Assert.False(Get("glass").activeSelf);
        Assert.True(Image("machineGlass").enabled);
        Assert.False(Get("BloodParticleTesting").activeSelf);
        Clean(Run("wait 1"));
        Assert.True(Get("BloodParticleTesting").activeSelf);
    }

    [Fact]
    public void JoystickMovesTheMaskUpToItsLimit()
    {
        Begin("GamePlay3");
        Get("ControllerObject").SendMessage("BloodParticleScene");
        var cell = At("RedCell4");
        // RedCell4 is near x -220 at 3 s and back at its start by 6 s, so its motion goes out and
        // back.
        Run("wait 3");
        Assert.InRange(At("RedCell4").x, -222, -218);
        Run("wait 3");
        Assert.InRange(At("RedCell4").x, cell.x - 2, cell.x + 2);
        // Moved 100 from the press point, the pointer gives 100 / 50 = 2 over the stub joystick's
        // radius, which clamps to an axis of 1. After 5 s the mask stops between x 30 and 33 and
        // stays there after release.
        Run("press Joystick\nmove by 100 0\nwait 5\nrelease");
        Assert.InRange(At("Mask").x, 30, 33);
        Run("wait 1");
        Assert.InRange(At("Mask").x, 30, 33);
        Get("Mask").transform.localPosition = new Vector3(0, -392.95f);
        Run("press Joystick\nmove by 0 -100\nwait 2\nrelease");
        Assert.InRange(At("Mask").y, -393.1f, -393);
    }

    [Fact]
    public void BackClosesTheViewAndNextGoesToTheTreatment()
    {
        Begin("GamePlay3");
        Get("ControllerObject").SendMessage("BloodParticleScene");
        var output = Run("wait 0.1\nclick BackButton\nwait 0.5");
        Assert.False(Get("BloodParticleTesting").activeSelf);
        Assert.Equal(1, Get("Popup").transform.localScale.x, 2);
        output += Run("click NextButton\nwait 0.6");
        Clean(output);
        Assert.Equal(2, Count(output, "sound: buttonSound"));
        Assert.Contains("scene: GamePlay4", output);
    }

    [Fact]
    public void PlungerMovesOnlyTheWayTheStepAllows()
    {
        Begin("GamePlay3");
        Run("drag injectionHandle by 0 -5");
        StaticVariables.injHandleBool = true;
        Run("drag injectionHandle by 0 -100");
        Assert.Equal(63, Handle);
        Run("drag injectionHandle by 0 100");
        // The expected 38 is 63 - 20 * 1.25 = 63 - 25; the -100 drag above left the handle at its
        // 63 stop.
        Assert.Equal(63 - 20 * 1.25f, Handle, 2);
        StaticVariables.injHandleBool = false;
        StaticVariables.BloodTestBool = true;
        // With BloodTestBool set, the handle stays near 38 on a +100 drag, but a -100 drag brings
        // it to 63, which clears the flag.
        Run("drag injectionHandle by 0 100");
        Assert.InRange(Handle, 38, 39.25f);
        Run("drag injectionHandle by 0 -100");
        Assert.Equal(63, Handle, 2);
        Assert.False(StaticVariables.BloodTestBool);
    }
}
