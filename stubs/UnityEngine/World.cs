// Stands in for the Unity engine: the one scene, its frame loop, cloning and destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class World
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly Dictionary<MonoBehaviour, int> CreatedFrame = new Dictionary<MonoBehaviour, int>();
        internal static readonly List<Object> PendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        /// <summary>True while a scene or a clone is being put together: Awake waits until it is whole.</summary>
        internal static bool Building;
        internal static string PendingScene;
        internal static int Frame;

        internal static void Register(GameObject g)
        {
            g.inScene = true;
            Objects.Add(g);
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour m)
            {
                Behaviours.Add(m);
                CreatedFrame[m] = Frame;
            }
            if (!Building && c.gameObject.inScene && c.gameObject.activeInHierarchy) Awake(c);
        }

        internal static IEnumerable<GameObject> SceneObjects() => Objects.Where(g => g.inScene && !g.destroyed).ToList();

        internal static IEnumerable<GameObject> Subtree(GameObject g)
        {
            yield return g;
            foreach (var c in g.transform.children.ToList())
                foreach (var d in Subtree(c.gameObject)) yield return d;
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour m && !m.awoken && !m.destroyed)
            {
                m.awoken = true;
                Invoke(m, "Awake");
            }
        }

        internal static void AwakeAll(GameObject root)
        {
            foreach (var g in Subtree(root).Where(g => g.activeInHierarchy).ToList())
                foreach (var c in g.components.ToList()) Awake(c);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) return m;
            }
            return null;
        }

        internal static object Invoke(MonoBehaviour m, string method)
        {
            var mi = FindMethod(m.GetType(), method);
            if (mi == null) return null;
            try
            {
                return mi.Invoke(m, null);
            }
            catch (TargetInvocationException e)
            {
                // As in Unity, a script's exception is logged and the frame goes on.
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        internal static GameObject Find(string path) => FindAll(path).FirstOrDefault();

        /// <summary>The active objects that the name or path matches, in scene order.</summary>
        internal static IEnumerable<GameObject> FindAll(string path)
        {
            var fromRoot = path.StartsWith("/");
            var parts = path.TrimStart('/').Split('/');
            foreach (var g in SceneObjects())
            {
                if (!g.activeInHierarchy || g.name != parts[parts.Length - 1]) continue;
                var t = g.transform.parent;
                var ok = true;
                for (var i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    ok = t != null && t.gameObject.name == parts[i];
                    if (ok) t = t.parent;
                }
                if (ok && (!fromRoot || t == null)) yield return g;
            }
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Vector3 position)
        {
            var source = (GameObject)original;
            var map = new Dictionary<Object, Object>();
            var wasBuilding = Building;
            Building = true;
            var root = CloneTree(source, map);
            root.name = source.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                CopyFields(pair.Key, pair.Value, map);
            root.transform.position = position;
            Building = wasBuilding;
            if (!Building) AwakeAll(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag };
            g.activeSelf_ = src.activeSelf_;
            if (src.transform is RectTransform) g.transform.ReplaceWith(new RectTransform());
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localScale = src.transform.localScale;
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (var c in src.components.Skip(1).Where(c => !c.destroyed))
                map[c] = g.AddComponent(c.GetType());
            foreach (var child in src.transform.children.ToList())
                CloneTree(child.gameObject, map).transform.SetParent(g.transform, false);
            return g;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            var engine = from.GetType().Assembly == typeof(World).Assembly;
            for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var serialized = engine || (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsNotSerialized;
                    if (serialized) f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case Object o:
                    return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Array a:
                    var copy = (Array)a.Clone();
                    for (var i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(copy.GetValue(i), map), i);
                    return copy;
                default:
                    return v;
            }
        }

        // ---- Coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                var top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    c.stack.Clear();
                    break;
                }
                if (!more)
                {
                    c.stack.Pop();
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested:
                        c.stack.Push(nested);
                        continue;
                    case WaitForSeconds w:
                        c.resumeAt = Time.time + w.seconds;
                        c.resumeFrame = Frame + 1;
                        break;
                    default:
                        c.resumeAt = 0;
                        c.resumeFrame = Frame + 1;
                        break;
                }
                if (!Coroutines.Contains(c)) Coroutines.Add(c);
                return;
            }
            Coroutines.Remove(c);
        }

        // ---- The frame ----

        static bool Live(MonoBehaviour m) => !m.destroyed && m.gameObject.inScene && !m.gameObject.destroyed && m.enabled && m.gameObject.activeInHierarchy;

        internal static void RunFrame(Action input)
        {
            Frame++;
            Time.frameCount = Frame;
            // Time.time is the frame count times Time.deltaTime, so it moves by a fixed step every
            // frame, unlike Unity, where it follows the real time between frames.
            Time.time = Frame * Time.deltaTime;
            foreach (var m in Behaviours.ToList().Where(m => !m.started && m.awoken && Live(m) && CreatedFrame[m] < Frame))
            {
                m.started = true;
                if (Invoke(m, "Start") is IEnumerator routine) StartCoroutine(m, routine);
            }
            // FixedUpdate runs exactly once per frame here, ahead of Update, unlike Unity, which
            // runs it zero or more times per frame on its own fixed timestep.
            foreach (var m in Behaviours.ToList().Where(m => m.started && Live(m))) Invoke(m, "FixedUpdate");
            try
            {
                input?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogError(e is TargetInvocationException t ? t.InnerException : e);
            }
            foreach (var m in Behaviours.ToList().Where(m => m.started && Live(m))) Invoke(m, "Update");
            // The frame never calls LateUpdate, unlike Unity, which runs it on every live
            // behaviour after all Updates.
            foreach (var c in Coroutines.ToList())
            {
                if (!Coroutines.Contains(c)) continue;
                if (c.owner.destroyed || c.owner.gameObject.destroyed) { Coroutines.Remove(c); continue; }
                if (Live(c.owner) && Frame >= c.resumeFrame && Time.time >= c.resumeAt - 1e-5f) Step(c);
            }
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            var pending = PendingDestroy.ToList();
            PendingDestroy.Clear();
            foreach (var o in pending) DestroyNow(o);
            SceneManagement.SceneManager.Advance();
            if (PendingScene != null)
            {
                var name = PendingScene;
                PendingScene = null;
                BuildScene(name);
            }
        }

        /// <summary>
        /// Destruction here only marks objects and unregisters them: OnDestroy is never invoked,
        /// unlike Unity, which calls it on each behaviour it destroys.
        /// </summary>
        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            // Destroying a Transform matches neither branch and does nothing in this stub, whereas
            // Unity refuses it and logs an error.
            if (o is GameObject g)
            {
                foreach (var d in Subtree(g).ToList())
                {
                    foreach (var c in d.components) RemoveComponent(c);
                    d.destroyed = true;
                    Objects.Remove(d);
                }
                g.transform.parent_?.children.Remove(g.transform);
            }
            else if (o is Component c && !(c is Transform))
            {
                RemoveComponent(c);
            }
        }

        static void RemoveComponent(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour m)
            {
                Behaviours.Remove(m);
                CreatedFrame.Remove(m);
                Coroutines.RemoveAll(r => r.owner == m);
            }
        }

        /// <summary>Destroys every scene object and builds the named scene from the host's registry.</summary>
        internal static void BuildScene(string name)
        {
            foreach (var g in Objects.ToList()) DestroyNow(g);
            Coroutines.Clear();
            SceneManagement.SceneManager.current = name;
            Building = true;
            try
            {
                Host.Scenes[name]();
            }
            finally
            {
                Building = false;
            }
            foreach (var m in Behaviours.ToList().Where(m => m.gameObject.inScene && m.gameObject.activeInHierarchy)) Awake(m);
        }
    }
}
