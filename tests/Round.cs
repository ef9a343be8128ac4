/*
 * Base for every test class. Begin resets the game's static state and starts a scene with its
 * start-up prints discarded. Run feeds newline-separated input lines to the host and returns
 * everything printed. The other helpers look up objects, sprites and positions and count output
 * lines. Tests run one at a time because Console.Out and StaticVariables are shared by the whole
 * process.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the example's host: its scene layouts and typed input.</summary>
public abstract class Round
{
    /// <summary>
    /// Each tool drag is followed by a wait before the next tool, and the scripts below chain the
    /// same way.
    /// </summary>
    public const string CheckUp = "drag TrayOxygenMask to OxygenColl\nwait 4\ndrag TrayBloodPressure to BpCollider\nwait 9\n"
        + "drag TrayThermometer to TemperatueColl\nwait 8\ndrag TraySthetoscope to SthethColl\nwait 8";
    public const string Belt = "drag BeltTray to movingBelt2\ndrag movingBelt1 by 60 0\nclick Character\nwait 2";
    public const string BloodDraw = Belt + "\n" + "RUB CottonTray\nwait 1\ndrag SyrengeTray to SyrengeColl\nwait 6\n"
        + "drag BloodBottleTray to BloodBottleColl\nwait 5\ndrag movingBloodBottle to Medicine_bag\nwait 3\n"
        + "drag movingSyrenge by 0 -60\nwait 1\nclick Character\nwait 2\ndrag movingBelt2 by -60 0\nwait 3";
    public const string Fill = "drag movingInjection to StandBottle\nwait 2\ndrag injectionHandle by 0 600\nwait 2";
    public const string BloodTest = Fill + "\ndrag movingInjection to glass\ndrag injectionHandle by 0 -600\nwait 1\n"
        + "drag glass to machineGlass\nwait 2\nclick BackButton\nwait 1\nclick NextButton\nwait 1";
    public const string Treatment = Belt + "\nRUB CottonTray2\nwait 1\ndrag InjectionTray to MedicineTray\nwait 2\n"
        + "drag injectionHandle by 0 600\nwait 2\ndrag movingInjection2 to InjectionColl\ndrag injectionHandle by 0 600\nwait 1\n"
        + "click Character\nwait 2\ndrag movingBelt2 by -60 0\nwait 3";

    /// <summary>Starts the program on a scene, with the game's shared state as at a fresh start.</summary>
    protected static void Begin(string scene = "MainMenu", int patient = 1)
    {
        StaticVariables.resetAllVariables();
        // Turned off after the reset, so every test runs with belt shrinking disabled.
        StaticVariables.beltShrinkEnable = false;
        StaticVariables.CharacterSelect = patient;
        var old = Console.Out;
        Console.SetOut(TextWriter.Null);
        Host.Begin(scene);
        Console.SetOut(old);
    }

    /// <summary>Runs input lines and returns what the game printed; "RUB TRAY" is 34 rubs of the cotton.</summary>
    protected static string Run(string lines, int rubs = 34)
    {
        var writer = new StringWriter();
        var old = Console.Out;
        Console.SetOut(writer);
        try
        {
            foreach (var line in lines.Split('\n'))
                Host.Run(line.StartsWith("RUB ") ? Rub(line.Substring(4), rubs) : line);
        }
        finally { Console.SetOut(old); }
        return writer.ToString();
    }

    protected static string Rub(string tray, int rubs) =>
        "drag " + tray + " to " + string.Join(" ", Enumerable.Repeat("CottonMedicine " + tray, rubs));

    /// <summary>
    /// Falls back to Engine.Objects when Find returns null; First throws if neither has the name.
    /// </summary>
    protected static GameObject Get(string name) => GameObject.Find(name) ?? Engine.Objects.First(o => o.name == name);
    protected static Image Image(string name) => Get(name).GetComponent<Image>();
    protected static string Sprite(string name) => Image(name).sprite?.name;
    protected static Vector3 At(string name) => Get(name).transform.localPosition;

    protected static void Clean(string output) => Assert.DoesNotContain("error:", output);

    /// <summary>
    /// Counts whole lines equal to the text after trailing whitespace is trimmed, so a line that
    /// only contains it does not count.
    /// </summary>
    protected static int Count(string output, string line) => output.Split('\n').Count(l => l.TrimEnd() == line);
}
