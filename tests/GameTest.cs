using System;
using System.IO;
using System.Linq;
using PlayFab;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty world, as a fresh start of the game would, with the start's scenes registered.
public abstract class GameTest : IDisposable
{
    // In a folder of its own, which also holds what the game writes beside its save folder; deleted when the test ends.
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"), "data");

    protected GameTest()
    {
        EngineHost.Reset();
        PlayFabBackend.Reset();
        GameplayManager.CurrentGameMode = null;
        GameplayManager.CurrentLevel = 0;
        PlayerSpeedManager.CurrentWorldLevel = 0;
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataPath);
        Scenes.Register();
    }

    public virtual void Dispose()
    {
        EngineHost.Reset();
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
        if (Directory.Exists(Path.GetDirectoryName(dataPath))) Directory.Delete(Path.GetDirectoryName(dataPath), true);
    }

    protected static void Load(string scene) { SceneManager.LoadSceneAsync(scene, LoadSceneMode.Additive); }

    // Loads the game scene and the start menu, as the start does.
    protected static void Start()
    {
        Load("Scenes/GameScene");
        Load("Scenes/StartGameScene");
    }

    protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    // The active object of that name, or null.
    protected static GameObject Named(string name) { return UnityEngine.Object.FindObjectsOfType<Transform>().FirstOrDefault(t => t.name == name)?.gameObject; }

    protected static string TextOf(string name) { return Named(name).GetComponent<Text>().text; }

    // What the game printed while the action ran.
    protected static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
