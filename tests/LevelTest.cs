using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on an empty engine and puts back the script flags that a test sets.
/// </summary>
public abstract class LevelTest : IDisposable
{
    readonly bool help = HelpTutorial.isShowingHelp, signedIn = InitializeScript.isUserAuthenticated, gameOver = ControlPlayer.gameOver;
    readonly ControlPlayer.powers power = ControlPlayer.powerChosen;

    protected LevelTest() => Engine.Reset();

    public void Dispose()
    {
        HelpTutorial.isShowingHelp = help;
        InitializeScript.isUserAuthenticated = signedIn;
        ControlPlayer.gameOver = gameOver;
        ControlPlayer.powerChosen = power;
        Engine.Reset();
    }

    protected static GameObject Player => Engine.Find("Player");
    protected static GUIScript Gui => GUIScript.msSingleton;

    /// <summary>The example's level, registered for reloads, after its first frame.</summary>
    protected static void Level()
    {
        Engine.LevelBuilder = Program.BuildLevel;
        Program.BuildLevel(0);
        Engine.Step(0.02f);
    }

    protected static void Play(float seconds) => Program.Frames(seconds);

    /// <summary>Puts the player on the first active object of that name that still has a collider, for one frame.</summary>
    protected static GameObject Touch(string name)
    {
        var target = Engine.FindAll(name).Find(o => o.GetComponent<Collider>() != null);
        Player.transform.position = target.transform.position;
        Engine.Step(0.02f);
        return target;
    }
}
