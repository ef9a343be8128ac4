/*
 * Plays a full round through the shared input scripts. It checks that each scene loads exactly
 * once and that Home returns to selection with a single music object.
 */
using Xunit;

public class GameTests : Round
{
    [Fact]
    public void WholeGameFromTheMenuToTheEndAndBack()
    {
        Begin();
        var output = Run("wait 2\nclick Play\nwait 1\nclick RightArrow\nwait 1.3\nclick CharacterName2\nwait 2\n" + CheckUp + "\n"
            + BloodDraw + "\n" + BloodTest + "\n" + Treatment + "\nwait 18\nclick HomeButton\nwait 1.1");
        Clean(output);
        Assert.Contains("scene: SelectionScene\n", output);
        foreach (var scene in new[] { "GamePlay1", "GamePlay2", "GamePlay3", "GamePlay4", "FinalScreen" })
            Assert.Equal(1, Count(output, "scene: " + scene));
        // The output must end with the selection scene, then the ad request and the interstitial
        // reload, in that order.
        Assert.EndsWith("scene: SelectionScene\nReqAdmob\nad: admob destroy interstitial YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID\nad: admob load interstitial YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID\n", output);
        Assert.Equal(-177, At("Character1").x);
        Assert.Single(UnityEngine.Engine.Objects, o => o.name == "BackgroundMusic");
    }
}
