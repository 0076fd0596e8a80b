// The player's typed commands: each does what the Unity player would on that input, and answers on the writer.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// Turns one text line at a time into calls on Host; every answer goes to the writer given at
    /// construction.
    /// </summary>
    public class Terminal
    {
        readonly TextWriter output;

        public Terminal(TextWriter output)
        {
            this.output = output;
            // Scenes must be registered before the first load command can find them.
            Scenes.Register();
        }

        /// <summary>Runs one command line; false once the player should stop.</summary>
        public bool Run(string line)
        {
            // Splitting drops empty pieces, so runs of spaces count as one, and a blank line does
            // nothing but keep the read loop going.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            // rest is every word after the command, joined by single spaces; "load   Battle" gives
            // "Battle".
            var rest = string.Join(" ", words.Skip(1));
            switch (words[0])
            {
                case "load":
                    // Host.Load reports success, and only then is the new scene name printed.
                    if (Host.Load(rest)) output.WriteLine("scene " + Host.SceneName);
                    break;
                case "click":
                    if (Target(rest) is GameObject clicked)
                    {
                        // A click presses and then releases the same object, with nothing else run
                        // between the two calls here.
                        Host.Press(clicked);
                        Host.Release(clicked);
                    }
                    break;
                case "tap":
                    // tap presses without naming an object.
                    Host.Press();
                    break;
                case "drag":
                    // Needs an object name and a duration. The name is every word between the
                    // command and the last word, so "drag Deck 0 0.5" drags "Deck 0" for 0.5
                    // seconds.
                    if (words.Length > 2 && Target(string.Join(" ", words.Skip(1).SkipLast(1))) is GameObject dragged)
                    {
                        Host.Press(dragged);
                        // Seconds become frames: 0.5 s at a deltaTime of 0.02 gives 25 Drag calls.
                        // A duration under half a frame gives none, but the press and release
                        // still happen.
                        var frames = (int)Math.Round(Seconds(words.Last()) / Time.deltaTime);
                        for (var i = 0; i < frames; i++) Host.Drag(dragged);
                        Host.Release(dragged);
                    }
                    break;
                case "call":
                    Call(words.Skip(1).ToArray());
                    break;
                case "key":
                    // Enum.TryParse is case-sensitive here and also accepts numeric strings.
                    if (Enum.TryParse<KeyCode>(rest, out var key)) Host.Key(key);
                    else output.WriteLine("no key " + rest);
                    break;
                case "wait":
                    Host.Frames(Seconds(rest));
                    break;
                case "screen":
                    // Needs two integer words; fewer words or non-numbers throw.
                    Screen.width = int.Parse(words[1]);
                    Screen.height = int.Parse(words[2]);
                    break;
                case "show":
                    Show(rest);
                    break;
                case "prefs":
                    foreach (var p in Host.Prefs()) output.WriteLine(p.Key + "=" + p.Value);
                    break;
                case "quit":
                    // false ends the read loop in Main.
                    return false;
                default:
                    output.WriteLine("unknown command " + words[0]);
                    break;
            }
            return true;
        }

        /// <summary>
        /// Invariant culture, so "0.5" reads the same whatever the machine's locale; bad text
        /// throws.
        /// </summary>
        static float Seconds(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        /// <summary>
        /// Reports a missing object and returns null, so the callers' is GameObject tests skip the
        /// action.
        /// </summary>
        GameObject Target(string name)
        {
            var g = Host.Find(name);
            if (g == null) output.WriteLine("no object " + name);
            return g;
        }

        /// <summary>What a UI Button or EventTrigger calls: a public method of one of the object's components.</summary>
        void Call(string[] words)
        {
            // Tries the longest object name first. For "Deck 0 Select 2" it looks for "Deck 0
            // Select", then for "Deck 0", with Select as the method and 2 as the argument. At
            // least one word must name the object, so a single word reaches no object.
            for (var n = words.Length - 1; n >= 1; n--)
            {
                var g = Host.Find(string.Join(" ", words.Take(n)));
                if (g == null) continue;
                var method = words[n];
                var arg = n + 1 < words.Length ? string.Join(" ", words.Skip(n + 1)) : null;
                foreach (var c in g.GetComponents<MonoBehaviour>())
                {
                    // Takes the first public instance method with that name and the right number
                    // of parameters: none without an argument, one with it.
                    var m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
                    if (m == null) continue;
                    var args = arg == null ? new object[0] : new[] { Convert(arg, m.GetParameters()[0].ParameterType) };
                    // The call runs inside Host.Frame; the first matching component wins and the
                    // search ends.
                    Host.Frame(() => m.Invoke(c, args));
                    return;
                }
                output.WriteLine("no method " + method + " on " + g.name);
                // Once an object is found, shorter names are not tried, even when the method is
                // missing.
                return;
            }
            output.WriteLine("no object " + string.Join(" ", words));
        }

        static object Convert(string arg, Type type)
        {
            // The word none gives null for any Unity object parameter. Sprites and Textures are
            // made as placeholders named by the argument. Anything else goes through
            // Convert.ChangeType, so "2" becomes int 2.
            if (arg == "none" && typeof(UnityEngine.Object).IsAssignableFrom(type)) return null;
            if (type == typeof(Sprite)) return new Sprite { name = arg };
            if (typeof(Texture).IsAssignableFrom(type)) return new Texture2D { name = arg };
            return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
        }

        void Show(string name)
        {
            if (name == "")
            {
                // A bare show prints the scene and its skybox, then every root object with its
                // subtree.
                output.WriteLine("scene " + Host.SceneName + ", skybox " + (RenderSettings.skybox ? RenderSettings.skybox.name : "none"));
                foreach (var root in Host.Roots()) Show(root, "");
            }
            else if (Target(name) is GameObject g)
            {
                // Prefixing the parent's path makes the printed path full, e.g. Canvas/Scroll
                // View/Viewport.
                Show(g, g.transform.parent ? Path(g.transform.parent.gameObject) + "/" : "");
            }
        }

        static string Path(GameObject g) => g.transform.parent ? Path(g.transform.parent.gameObject) + "/" + g.name : g.name;

        void Show(GameObject g, string prefix)
        {
            var path = prefix + g.name;
            // The first component is skipped, since position and scale are printed from the
            // transform anyway; components that describe as null are left out.
            var parts = g.GetComponents<Component>().Skip(1).Select(Describe).Where(s => s != null);
            // Position is in world space; scale is local.
            output.WriteLine(path + (g.activeSelf ? "" : " (inactive)") + " at " + g.transform.position + " scale " + g.transform.localScale
                + (parts.Any() ? ": " + string.Join("; ", parts) : ""));
            // Children follow depth-first, each under its parent's path.
            foreach (Transform child in g.transform) Show(child.gameObject, path + "/");
        }

        /// <summary>
        /// The Unity object test treats a destroyed object like null.
        /// </summary>
        static string Name(UnityEngine.Object asset) => asset ? asset.name : "none";
        static string Off(Behaviour b) => b.enabled ? "" : " disabled";

        static string Describe(Component c)
        {
            // Order matters: SpriteRenderer must come before Renderer, its base, and MonoBehaviour
            // near the end catches scripts. Colliders return null and are left out of the listing.
            switch (c)
            {
                case SpriteRenderer s: return "sprite " + Name(s.sprite) + " " + s.color;
                case Renderer r: return "material " + (r.sharedMaterial ? r.sharedMaterial.ToString() : "none");
                case Text t: return "text \"" + t.text.Replace("\n", "\\n") + "\"" + Off(t);
                case Image i: return "image " + Name(i.sprite) + " " + i.color + " fill " + i.fillAmount.ToString(CultureInfo.InvariantCulture) + Off(i);
                case RawImage r: return "raw image " + Name(r.texture) + Off(r);
                case AudioSource a: return "audio " + Name(a.clip) + (a.isPlaying ? " playing" : " stopped");
                case Light l: return "light " + l.intensity.ToString("0.###", CultureInfo.InvariantCulture) + Off(l);
                case ParticleSystem p: return "particles " + p.particleCount + (p.enableEmission ? " emitting" : " not emitting")
                    + string.Format(CultureInfo.InvariantCulture, " size {0:0.###} speed {1:0.###} lifetime {2:0.###}", p.startSize, p.startSpeed, p.startLifetime);
                case Rigidbody b: return "velocity " + b.velocity;
                case Camera cam: return "camera size " + cam.orthographicSize.ToString(CultureInfo.InvariantCulture);
                case Collider _: return null;
                case BoxCollider2D _: return null;
                case MonoBehaviour m: return m.GetType().Name + Off(m);
                default: return c.GetType().Name;
            }
        }
    }
}
