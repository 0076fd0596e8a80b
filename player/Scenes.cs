// Stands in for the Unity scene files, which are not rebuilt: the scenes in the build, and the kit each scene is put together with.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// Maps each scene name to the method that builds it; a repeated name would just replace
        /// the earlier entry. Terminal's constructor calls this.
        /// </summary>
        public static void Register()
        {
            Host.Scenes["Title"] = Title;
            Host.Scenes["StorySelect"] = StorySelect;
            Host.Scenes["StaffCredit"] = StaffCredit;
            Host.Scenes["StorySystem"] = StorySystem;
            Host.Scenes["Prologue"] = Prologue;
            Host.Scenes["FirstCard"] = FirstCard;
            Host.Scenes["BattleTutorial"] = BattleTutorial;
            Host.Scenes["Battle"] = Battle;
            Host.Scenes["Quest"] = Quest;
            Host.Scenes["SubQuest"] = SubQuest;
            Host.Scenes["DeckEdit"] = DeckEdit;
            Host.Scenes["CardList"] = CardList;
            Host.Scenes["SkillList"] = SkillList;
            Host.Scenes["Field"] = Field;
        }

        // ---- the kit ----

        /// <summary>A scene object with its components, under the parent when one is given.</summary>
        static GameObject Make(string name, GameObject parent, params Type[] components)
        {
            var g = new GameObject(name, components);
            // With worldPositionStays false the child keeps its local values, so a later At call
            // places it relative to the parent.
            if (parent != null) g.transform.SetParent(parent.transform, false);
            return g;
        }

        /// <summary>
        /// The parentless form: the object becomes a scene root.
        /// </summary>
        static GameObject Make(string name, params Type[] components) => Make(name, null, components);

        /// <summary>
        /// Sets the local position, with z defaulting to 0, and returns the same object so it
        /// chains after Make.
        /// </summary>
        static GameObject At(this GameObject g, float x, float y, float z = 0f)
        {
            g.transform.localPosition = new Vector3(x, y, z);
            return g;
        }

        /// <summary>Sets a field as the inspector would, private serialized ones too.</summary>
        static T Set<T>(this T component, string field, object value) where T : Component
        {
            // GetField gives null when no such field exists, so a misspelled name makes the next
            // line throw a NullReferenceException.
            var f = component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            f.SetValue(component, value);
            // Returning the component as its own type T lets the caller go on to set that
            // component's public fields, as StorySystem does.
            return component;
        }

        static GameObject Prefab(GameObject g) => Host.Prefab(g);

        /// <summary>Placeholder art, named after what it shows.</summary>
        static Sprite Art(string name) => new Sprite { name = name };
        /// <summary>
        /// Range(first, count) numbers the names: Arts("card", 21) makes card1 to card21, and
        /// Arts("skill", 7, 0) makes skill0 to skill6.
        /// </summary>
        static Sprite[] Arts(string prefix, int count, int first = 1) => Enumerable.Range(first, count).Select(i => Art(prefix + i)).ToArray();
        static AudioClip Sound(string name) => new AudioClip { name = name };
        static Material Skybox(string name) => new Material { name = name };

        static GameObject MainCamera(params Type[] controller)
        {
            // The camera sits at (0, 1, -10), and any controller types are added after the Camera
            // component; with none given it is a bare camera.
            var camera = Make("Main Camera", new[] { typeof(Camera) }.Concat(controller).ToArray()).At(0, 1, -10);
            // The MainCamera tag is what Camera.main looks for.
            camera.tag = "MainCamera";
            return camera;
        }

        // ---- shared prefabs ----

        /// <summary>The loading screen every scene change instantiates.</summary>
        static GameObject NowLoadingPrefab()
        {
            var root = Make("NowLoading", typeof(RectTransform));
            var text = Make("Text", root, typeof(RectTransform), typeof(Text));
            var bar = Make("Bar", root, typeof(RectTransform), typeof(Image));
            // The NowLoading component is added only after its Text and Bar children exist, so
            // both of its fields can be wired at once. Each call builds and prefabs a fresh copy.
            var loading = root.AddComponent<NowLoading>();
            loading.loadingText = text.GetComponent<Text>();
            loading.loadingBar = bar.GetComponent<Image>();
            bar.GetComponent<Image>().sprite = Art("loadingbar");
            return Prefab(root);
        }

        // ---- scenes ----

        static void Title()
        {
            // One loading prefab is shared by all the menu buttons and the Field link.
            var nowLoading = NowLoadingPrefab();
            MainCamera(typeof(CardCameraController));
            var canvas = Make("Canvas", typeof(RectTransform));
            (string name, string scene)[] buttons =
            {
                ("NewGame", "StorySelect"), ("Continue", "StorySelect"), ("Quest", "Quest"), ("SubQuest", "SubQuest"),
                ("DeckEdit", "DeckEdit"), ("CardList", "CardList"), ("SkillList", "SkillList"), ("Credit", "StaffCredit"), ("Debug", ""),
            };
            foreach (var (name, scene) in buttons)
            {
                var button = Make(name, canvas, typeof(RectTransform), typeof(Image), typeof(ButtonCtrl));
                // The art name follows the button name in lower case: NewGame gives
                // button_newgame.
                button.GetComponent<Image>().sprite = Art("button_" + name.ToLowerInvariant());
                button.GetComponent<ButtonCtrl>().NowLoading = nowLoading;
                // NewGame and Continue both lead to StorySelect; Debug gets an empty scene name.
                button.GetComponent<ButtonCtrl>().nextscene = scene;
            }
            // Prologue uses GoToNextScene and gets no loading screen, unlike Field below.
            Make("Prologue", typeof(SpriteRenderer), typeof(BoxCollider), typeof(GoToNextScene)).At(-0.4f, 0.6f).GetComponent<GoToNextScene>().nextscene = "Prologue";
            var field = Make("Field", typeof(SpriteRenderer), typeof(BoxCollider), typeof(LoadNextScene)).At(0.4f, 0.6f).GetComponent<LoadNextScene>();
            field.NowLoading = nowLoading;
            field.nextscene = "Field";
            var notice = Make("Notice", typeof(SpriteRenderer)).At(0, 1, -1);
            notice.GetComponent<SpriteRenderer>().sprite = Art("notice");
            // Close sits under Notice, and its ObjectName matches the Notice object's name.
            Make("Close", notice, typeof(SpriteRenderer), typeof(BoxCollider), typeof(DestroyClick)).At(0.3f, 0.3f).GetComponent<DestroyClick>().ObjectName = "Notice";
            MouseTouch();
        }

        /// <summary>The tap effect: one particle wherever the screen is pressed.</summary>
        static void MouseTouch()
        {
            var effect = Make("TapEffect", typeof(ParticleSystem));
            // tapEffect is a private field, so it goes through Set.
            Make("MouseTouch", typeof(MouseTouch)).GetComponent<MouseTouch>().Set("tapEffect", effect.GetComponent<ParticleSystem>());
        }

        static void StorySelect()
        {
            Make("StorySelect", typeof(StorySelect));
        }

        static void StaffCredit()
        {
            var credit = Make("StaffCredit", typeof(SpriteRenderer), typeof(StaffCredit)).At(0, 1).GetComponent<StaffCredit>();
            // credit1 and credit2.
            credit.CreditSprite = Arts("credit", 2);
            credit.NowLoading = NowLoadingPrefab();
            credit.nextscene = "Title";
        }
    }
}
