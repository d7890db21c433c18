// A plain stand-in for the Unity engine's UI, event system, audio and scene namespaces, with only
// what the game's scripts call. Nothing is drawn; the host clicks buttons and drags by calling them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call)
            {
                listeners.Add(call);
            }

            /// <summary>A click: every listener runs.</summary>
            public void Invoke()
            {
                listeners.ForEach(call => call());
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    /// <summary>The build list comes from the host: one scene path a build index, with the code that creates it.</summary>
    public static class SceneManager
    {
        public static List<(string path, Action create)> buildList = new List<(string path, Action create)>();
        internal static int pending = -1;
        private static int active = -1;

        public static Scene GetActiveScene() => new Scene { name = Path.GetFileNameWithoutExtension(SceneUtility.GetScenePathByBuildIndex(active)), buildIndex = active };

        /// <summary>The load happens at the end of the frame.</summary>
        public static void LoadScene(int buildIndex)
        {
            pending = buildIndex;
        }

        public static void LoadScene(string name)
        {
            pending = buildList.FindIndex(scene => Path.GetFileNameWithoutExtension(scene.path) == name);
        }

        internal static void Open(int buildIndex)
        {
            active = buildIndex;
            pending = -1;
        }

        internal static void Reset()
        {
            active = pending = -1;
        }
    }

    public static class SceneUtility
    {
        public static string GetScenePathByBuildIndex(int buildIndex) => buildIndex >= 0 && buildIndex < SceneManager.buildList.Count ? SceneManager.buildList[buildIndex].path : "";
    }
}
