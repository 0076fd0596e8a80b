// Stands in for the Unity engine: UI graphics, pointer events, scene loading and event types.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    /// <summary>
    /// Holds UI graphics as data with no drawing, and loads scenes by setting World.PendingScene.
    /// Each Advance call moves every pending asynchronous load up by 0.25, to at most 0.9. It hands
    /// the first load that may activate to World and drops the rest.
    /// </summary>
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public int clickCount { get; set; }
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static string current;
        internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();

        public static void LoadScene(string sceneName)
        {
            if (InBuild(sceneName)) World.PendingScene = sceneName;
        }

        /// <summary>Whether the host can build the scene; an unknown name is logged as an error.</summary>
        internal static bool InBuild(string sceneName)
        {
            if (Host.Scenes.ContainsKey(sceneName)) return true;
            Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: it is not in the build.");
            return false;
        }

        /// <summary>Progress rises over a few frames and holds at 0.9 until activation is allowed.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { scene = sceneName };
            if (InBuild(sceneName)) loading.Add(op);
            return op;
        }

        internal static void Advance()
        {
            foreach (var op in loading.ToArray())
            {
                if (op.progress >= 0.9f && op.allowSceneActivation)
                {
                    loading.Clear();
                    op.progress = 1f;
                    World.PendingScene = op.scene;
                    return;
                }
                op.progress = System.Math.Min(0.9f, op.progress + 0.25f);
            }
        }
    }
}
