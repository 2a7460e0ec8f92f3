// Stand-in for Unity's UI components and scene manager; nothing is drawn; not the game's code.
using System;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>
        /// The mode is ignored; in Unity, Single unloads the other scenes first.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return EngineHost.LoadScene(sceneName); }
        public static AsyncOperation UnloadSceneAsync(string sceneName) { return EngineHost.UnloadScene(sceneName); }

        internal static void RaiseLoaded(string sceneName)
        {
            if (sceneLoaded != null) sceneLoaded(new Scene { name = sceneName.Substring(sceneName.LastIndexOf('/') + 1) }, LoadSceneMode.Additive);
        }

        internal static void Reset() { sceneLoaded = null; }
    }
}
