using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, as Unity games do, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Launches the game the way the start does and plays taps through it.
public static class Play
{
    static readonly StringWriter output = new StringWriter();

    public static readonly string Nothing = new string('a', 100);
    // Every third item owned.
    public static readonly string Owned = string.Concat(Enumerable.Range(0, 100).Select(i => i % 3 == 0 ? 'b' : 'a'));

    // A player past the tutorial with every method unlocked.
    public static readonly string[] Veteran =
    {
        "int TutorialCompleted = 1", "int Subscribers = 60000", "int Currency = 500", "int LootBoxes = 1", "int Boosters = 1",
        "int FullRepairs = 1", "string AvailabilitySave = " + Owned, "string DestroyedSave = " + Nothing,
        "string Method1save = " + Nothing, "string Method2save = " + Nothing, "string Method3save = " + Nothing,
        "string Method4save = " + Nothing, "string Method5save = " + Nothing,
    };

    public static string PrefsFile { get; private set; }

    // A launch with a prefs file holding these lines.
    public static void Launch(params string[] prefs)
    {
        PrefsFile = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid() + ".txt");
        File.WriteAllLines(PrefsFile, prefs);
        Relaunch();
    }

    // A later launch on the same prefs file.
    public static void Relaunch()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", PrefsFile);
        Console.SetOut(output);
        UnityEngine.Random.InitState(7);
        Scene.Launch();
    }

    // Plays the taps and returns what they printed; no tap may fail.
    public static string Taps(params string[] lines)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string line in lines)
        {
            Player.Execute(line);
        }
        string printed = output.ToString().Substring(start);
        Assert.DoesNotContain("error:", printed);
        Assert.Empty(EngineHost.Errors);
        return printed;
    }

    public static string Shown(string line)
    {
        return Taps(line).Split('\n')[1].Trim();
    }

    public static void StartVideo(int method)
    {
        Taps("call GameManager OfferItems Normal", "wait 1", "call GameManager PickItemSlot 1", "call GameManager PickMethodSlot " + method);
    }

    public static void CutVideo()
    {
        StartVideo(1);
        Taps("touch Items CuttingTool", "wait 6", "untouch Items CuttingTool", "wait 1.5");
    }

    // The collection's cards in their order, as entries of allItems
    public static int[] Cards()
    {
        return GameManager.instance.collectionElementHolder.transform.Cast<Transform>().Select(c => c.GetComponent<CollectionElementScript>().universalIndex).ToArray();
    }

}
