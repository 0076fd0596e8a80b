// Stands in for the Unity scene files of the story scenes.
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        static void StorySystem()
        {
            var manager = Make("ScenarioManager", typeof(ScenarioManager));
            // The tag is set on the GameObject, so tag lookups such as
            // GameObject.FindGameObjectsWithTag can find the manager.
            manager.tag = "GameController";
            var canvas = Make("Canvas", typeof(RectTransform));
            Make("Name", canvas, typeof(RectTransform), typeof(Text));
            var text = Make("Text", canvas, typeof(RectTransform), typeof(Text));
            // Set writes the private uiText field by reflection and returns the ScenarioManager
            // itself, so NowLoading can be assigned in the same statement.
            manager.GetComponent<ScenarioManager>().Set("uiText", text.GetComponent<Text>()).NowLoading = NowLoadingPrefab();
            var chara = Make("CharaCanvas", typeof(RectTransform));
            foreach (var slot in new[] { "Left", "Mid", "Right" })
                Make(slot, chara, typeof(RectTransform), typeof(Image)).GetComponent<Image>().color = new Color(0, 0, 0, 0);
            // Five clips, and their order here is the order of the Bgm array.
            Make("BGMManager", typeof(AudioSource), typeof(BGMManager)).GetComponent<BGMManager>().Bgm =
                new[] { Sound("bgm_pikopiko"), Sound("bgm_bright"), Sound("bgm_mystic"), Sound("bgm_sorrow"), Sound("bgm_dark") };
            var bg = Make("BGControl", typeof(BGControl)).GetComponent<BGControl>();
            bg.skybox = Skybox("skybox");
            bg.starskybox = Skybox("starskybox");
            Make("9ground");
            // Layer carries both a RawImage and an Image.
            Make("Layer", typeof(RectTransform), typeof(RawImage), typeof(Image), typeof(Layer));
        }

        static void Prologue()
        {
            // Builds Canvas/Story with a Text that StoryControl receives through its private
            // uiStory field.
            var story = Make("Story", Make("Canvas", typeof(RectTransform)), typeof(RectTransform), typeof(Text));
            Make("StoryControl", typeof(StoryControl)).GetComponent<StoryControl>().Set("uiStory", story.GetComponent<Text>());
        }
    }
}
