using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine and empty PlayerPrefs, loads scenes through the
/// host's builders and steps frames without real-time waiting; a script exception fails it.</summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "mancala-test-prefs.json"));
        PlayerPrefs.DeleteAll();
        Engine.Reset();
        UnityEngine.Random.InitState(7);
        Scenes.Register();
    }

    public void Dispose() => Assert.Empty(Engine.Errors);

    protected static GameObject Find(string name) => GameObject.Find(name);
    /// <summary>Whether any live object's Text reads this.</summary>
    protected static bool Shows(string text) => Engine.Objects().Any(g => g.GetComponent<Text>()?.text == text);
    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static string TextOf(string name) => Get<Text>(name).text;
    protected static AudioSource SingletonSource(int i) => (AudioSource)Singleton.Instance.soundObjArray[i];
    protected static void Run(double seconds) => Engine.Run(seconds);
    /// <summary>Makes the stamina countdown due, so the next frame adds a point.</summary>
    protected static void StaminaCountdownDue() =>
        typeof(TiLiTextScript).GetField("nextAddTiLiTime", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(Get<TiLiTextScript>("TiLiText"), DateTime.Now.AddSeconds(-1));

    /// <summary>Runs frames until the scene is active (at most the given time).</summary>
    protected static void RunUntil(string scene, double seconds = 3)
    {
        for (int i = 0; i < seconds * 50 && Engine.ActiveScene != scene; i++) Engine.Step();
        Assert.Equal(scene, Engine.ActiveScene);
    }

    protected static UICameraScript Ui => Get<UICameraScript>("UICamera");
    protected static GameInfo Slot(int i) => ((GameObject)Ui.buttonArray[i]).GetComponent<GameInfo>();
    protected static bool Unlocked(int slot) => Slot(slot).GetComponent<Button>().interactable;
    protected static int[] Counts() => Enumerable.Range(0, 14).Select(i => Slot(i).currentCount).ToArray();
    protected static void Tap(string name) => Player.Tap(name);
    protected static void Tap(int slot) => Player.Tap(Slot(slot).name);

    /// <summary>A game of this mode and side reached from the title screen, at the first step; a
    /// null level keeps the one the title's statistics set.</summary>
    protected static void Game(string mode, string side, int? level = 1)
    {
        Enter("GamingScene", mode, side);
        Singleton.Instance.playerLevel = level ?? Singleton.Instance.playerLevel;
        Run(2.5);
    }

    /// <summary>Loads the scene from the title screen with this play mode and side chosen.</summary>
    protected static void Enter(string scene, string mode, string side)
    {
        Title();
        Singleton.Instance.playMode = mode;
        Singleton.Instance.playerSide = side;
        Engine.LoadScene(scene);
    }

    /// <summary>Sets every slot's count (0-5 White, 6 White's store, 7-12 Black, 13 Black's store).</summary>
    protected static void Board(params int[] counts)
    {
        for (int i = 0; i < 14; i++)
        {
            Slot(i).currentCount = counts[i];
            Slot(i).UpdateTextNumber(true);
        }
    }

    /// <summary>The title screen, after its first frame.</summary>
    protected static void Title(bool guided = true)
    {
        if (guided) PlayerPrefs.SetInt("HasGuided", 1);
        Engine.LoadScene("TitleScene");
        Engine.Step();
    }
}
