// Stands in for the Unity player that hosts the game: the scenes it can build, and the input it feeds each frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>The scenes in the build, by name: each puts its objects together as the scene file would.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        public static string SceneName => SceneManager.current;

        /// <summary>Forgets the whole world and the saved data read so far.</summary>
        public static void Reset()
        {
            foreach (var g in World.Objects.ToList())
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }
            World.Objects.Clear();
            World.Behaviours.Clear();
            World.CreatedFrame.Clear();
            World.PendingDestroy.Clear();
            World.Coroutines.Clear();
            World.PendingScene = null;
            World.Frame = 0;
            Time.time = 0;
            Time.frameCount = 0;
            SceneManager.loading.Clear();
            SceneManager.current = null;
            RenderSettings.skybox = null;
            Screen.width = 1280;
            Screen.height = 800;
            Input.pressFrame = -1;
            Input.keyFrames.Clear();
            PlayerPrefs.Unload();
        }

        /// <summary>Builds the named scene at once, as the player does at start.</summary>
        public static bool Load(string name)
        {
            if (!SceneManager.InBuild(name)) return false;
            World.BuildScene(name);
            return true;
        }

        /// <summary>Takes an object, with its children, out of the scene: it becomes an asset, never updated or found.</summary>
        public static GameObject Prefab(GameObject g)
        {
            foreach (var d in World.Subtree(g)) d.inScene = false;
            return g;
        }

        /// <summary>The scene's root objects, in the order they were made.</summary>
        public static IEnumerable<GameObject> Roots() => World.SceneObjects().Where(g => g.transform.parent == null);

        /// <summary>The first active object that the name or path matches; "NAME#N" gives the N-th, in scene order.</summary>
        public static GameObject Find(string name)
        {
            var hash = name.LastIndexOf('#');
            if (hash < 0 || !int.TryParse(name.Substring(hash + 1), out var n)) return World.Find(name);
            return World.FindAll(name.Substring(0, hash)).ElementAtOrDefault(n - 1);
        }

        public static void Frame(Action input = null) => World.RunFrame(input);

        public static void Frames(float seconds)
        {
            for (var i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Frame();
        }

        static void SendMouse(GameObject target, string message)
        {
            foreach (var m in target.GetComponents<MonoBehaviour>()) World.Invoke(m, message);
        }

        /// <summary>Where the object is on screen; the centre for UI or empty space.</summary>
        static Vector3 ScreenPoint(GameObject target)
        {
            var cam = Camera.main;
            if (target == null || cam == null || target.transform is RectTransform) return new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
            var point = cam.WorldToScreenPoint(target.transform.position);
            return new Vector3(point.x, point.y, 0);
        }

        /// <summary>One frame of a mouse press: on the object when one is given, else on empty space.</summary>
        public static void Press(GameObject target = null) => Frame(() =>
        {
            Input.pressFrame = Time.frameCount;
            Input.mousePosition = ScreenPoint(target);
            if (target == null || !target.activeInHierarchy) return;
            SendMouse(target, "OnMouseDown");
            foreach (var h in target.GetComponents<IPointerClickHandler>().ToList()) h.OnPointerClick(new PointerEventData { clickCount = 1 });
        });

        public static void Drag(GameObject target) => Frame(() =>
        {
            if (target && target.activeInHierarchy) SendMouse(target, "OnMouseDrag");
        });

        public static void Release(GameObject target) => Frame(() =>
        {
            if (target && target.activeInHierarchy) SendMouse(target, "OnMouseUp");
        });

        public static void Key(KeyCode key) => Frame(() => Input.keyFrames[key] = Time.frameCount);

        /// <summary>The saved data, by key.</summary>
        public static IEnumerable<KeyValuePair<string, int>> Prefs() => PlayerPrefs.All;
    }
}
