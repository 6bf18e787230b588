using System;
using System.IO;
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
    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static string TextOf(string name) => Get<Text>(name).text;
    protected static AudioSource SingletonSource(int i) => (AudioSource)Singleton.Instance.soundObjArray[i];
    protected static void Run(double seconds) => Engine.Run(seconds);

    /// <summary>The title screen, after its first frame.</summary>
    protected static void Title(bool guided = true)
    {
        if (guided) PlayerPrefs.SetInt("HasGuided", 1);
        Engine.LoadScene("TitleScene");
        Engine.Step();
    }
}
