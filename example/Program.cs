// The start: does Unity's part. Builds and loads the game scene and the start menu, then runs frames and reads one
// command a line from standard input until its end.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Builders are registered before the two loads that name them, and GameScene is loaded
        // before StartGameScene.
        Scenes.Register();
        SceneManager.LoadSceneAsync("Scenes/GameScene", LoadSceneMode.Additive);
        SceneManager.LoadSceneAsync("Scenes/StartGameScene", LoadSceneMode.Additive);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Splits into at most three words, the third keeping its spaces: "send Player SetName
            // Ann Lee" gives send, Player and "SetName Ann Lee". Blank lines give no words and are
            // skipped.
            string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0) Run(words);
        }
    }

    static void Run(string[] words)
    {
        Console.WriteLine("> " + string.Join(" ", words));
        switch (words[0])
        {
            case "frames":
                EngineHost.Frames(int.Parse(words[1]));
                break;
            case "key":
                EngineHost.PressKey(Enum.Parse<KeyCode>(words[1]));
                EngineHost.Frame();
                break;
            case "click":
                string[] target = words[1].Split('.');
                // "Type.Method" is split at the dot, and the first enabled component whose class
                // name matches the first part is chosen.
                MonoBehaviour component = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(c => c.enabled && c.GetType().Name == target[0]);
                if (component == null) Console.WriteLine("No active " + target[0]);
                else
                {
                    // Calls a public instance method with no arguments; exceptions it throws
                    // arrive wrapped and are logged as the inner exception.
                    try { component.GetType().GetMethod(target[1], BindingFlags.Instance | BindingFlags.Public).Invoke(component, null); }
                    catch (TargetInvocationException e) { Debug.LogError("Exception in " + words[1] + ": " + e.InnerException); }
                }
                break;
            case "type":
                GameObject field = Find(words[1]);
                if (field != null) field.GetComponent<InputField>().text = words.Length > 2 ? words[2] : "";
                break;
            case "send":
                // The third word splits once more into a message name and one string argument, so
                // "SetName Ann Lee" sends SetName with "Ann Lee", while a lone name sends null.
                string[] message = words[2].Split(' ', 2);
                Find(words[1])?.SendMessage(message[0], message.Length > 1 ? message[1] : null);
                break;
            case "load":
                SceneManager.LoadSceneAsync(words[1], LoadSceneMode.Additive);
                break;
            case "screen":
                foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled)) Console.WriteLine(text.name + ": " + text.text);
                break;
            default:
                Console.WriteLine("Unknown command: " + words[0]);
                break;
        }
    }

    static GameObject Find(string name)
    {
        // Names need not be unique, so the first matching transform found wins; a miss prints a
        // note and returns null.
        Transform found = UnityEngine.Object.FindObjectsOfType<Transform>().FirstOrDefault(t => t.name == name);
        if (found == null) Console.WriteLine("No object " + name);
        return found?.gameObject;
    }
}
