/*
 * Checks the story scenes through the player's commands. StorySystem must pick its scenario from
 * the saved progress. Every scenario command must show its effect on the text, name, character
 * slots, music, sky and ground, and a jump must lead on to another scene. The Prologue must reveal
 * its lines letter by letter, and taps past the end must change nothing.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class StoryTests : GameTest
    {
        static string Text(string path) => Find(path).GetComponent<Text>().text;
        static Image Slot(string place) => Find("CharaCanvas/" + place).GetComponent<Image>();
        static GameObject[] Loaders() => Host.Roots().Where(g => g.name == "NowLoading(Clone)").ToArray();

        [Fact]
        public void NewGamePlaysTheFirstStoryThenGoesToTheCardPick()
        {
            // After a new game and three seconds, StorySystem must show Anita's opening line with
            // her sprite in the middle slot. A tap and two more seconds must reach FirstCard.
            Run("load Title", "call NewGame StartNewGame", "wait 3");
            Assert.Equal("StorySystem", Host.SceneName);
            Assert.StartsWith("「ようこそ、妖精界へ。", Text("Canvas/Text"));
            Assert.Equal("アニータ", Text("Canvas/Name"));
            Assert.Equal("anita", Slot("Mid").sprite.name);
            Run("tap", "wait 2");
            Assert.Equal("FirstCard", Host.SceneName);
        }

        [Theory]
        [InlineData(3, 5, "外伝3", 5)]
        [InlineData(0, 5, "第5話", 0)]
        public void SideStoryComesBeforeFlashbackWhichIsClearedOnceItPlays(int substory, int flashback, string shown, int flashbackAfter)
        {
            PlayerPrefs.SetInt("substory", substory);
            PlayerPrefs.SetInt("flashback", flashback);
            PlayerPrefs.SetInt("mainstory", 2);
            PlayerPrefs.Save();
            // Prefs are saved before loading. A set substory must win over flashback, and the
            // flashback number is shown only when substory is 0.
            Run("load StorySystem", "wait 0.02");
            Assert.StartsWith(shown, Text("Canvas/Text"));
            // flashback is read after Host.Reset, so the expected value must survive the reset: 5
            // when the side story played, 0 once the flashback itself played.
            Host.Reset();
            Assert.Equal(flashbackAfter, Pref("flashback"));
        }

        [Fact]
        public void EveryCommandOfAScenarioTakesEffect()
        {
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources", "Scenario");
            File.WriteAllText(Path.Combine(dir, "test_a.txt"),
                "[imgLeft image=left show=white][img image=mid show=gray][imgRight image=right show=hide][bgm play=神秘][background bg=夜空]first\n"
                + "[name image=anita name=アニータ place=Mid][bgm play=unknown][background bg=湖]second\n"
                + "[name image= name=none place=Right][br]skipped\n"
                + "[jump fileName=test_b]fourth\n");
            // Only the first nextscene, Battle, must take effect, and the line "never" is never
            // shown.
            File.WriteAllText(Path.Combine(dir, "test_b.txt"), "[nextscene scene=Battle][nextscene scene=Title]from b\nnever\n");
            try
            {
                Run("load StorySystem", "wait 0.02", "call ScenarioManager UpdateLines test_a");
                Assert.Equal("first", Text("Canvas/Text"));
                Assert.Equal(("left", Color.white), (Slot("Left").sprite.name, Slot("Left").color));
                Assert.Equal(("mid", Color.gray), (Slot("Mid").sprite.name, Slot("Mid").color));
                Assert.Equal(0f, Slot("Right").color.a);
                var audio = Find("BGMManager").GetComponent<AudioSource>();
                Assert.Equal("bgm_mystic", audio.clip.name);
                Assert.Equal("starskybox", RenderSettings.skybox.name);
                // The night sky must put the ground at the sixth place of the Field table with the
                // star sky.
                Assert.Equal(new Vector3(-90, -5, -1), Find("9ground").transform.position);

                Run("tap");
                Assert.Equal(("second", "アニータ"), (Text("Canvas/Text"), Text("Canvas/Name")));
                Assert.Equal(("anita", Color.white), (Slot("Mid").sprite.name, Slot("Mid").color));
                // Naming a speaker in the middle slot must grey the left slot; the hidden right
                // slot stays transparent.
                Assert.Equal(Color.gray, Slot("Left").color);
                Assert.Equal(0f, Slot("Right").color.a);
                // An unknown track name must still leave a clip playing, bgm_pikopiko.
                Assert.Equal(("bgm_pikopiko", true), (audio.clip.name, audio.isPlaying));
                Assert.Equal("skybox", RenderSettings.skybox.name);
                Assert.Equal(new Vector3(-450, -20, -216), Find("9ground").transform.position);

                Run("tap");
                // One tap must pass over "skipped" and "fourth" and land on test_b's first line
                // with an empty name and both visible slots grey.
                Assert.Equal(("from b", ""), (Text("Canvas/Text"), Text("Canvas/Name")));
                Assert.Equal((Color.gray, Color.gray), (Slot("Left").color, Slot("Mid").color));
                Assert.Equal(0f, Slot("Right").color.a);
                Assert.Equal("Battle", Loaders().Single().GetComponent<NowLoading>().nextscene);
                Run("wait 2");
                Assert.Equal("Battle", Host.SceneName);
            }
            finally
            {
                // The scenario files go into the shared output folder, so they are removed even
                // when an assertion fails.
                File.Delete(Path.Combine(dir, "test_a.txt"));
                File.Delete(Path.Combine(dir, "test_b.txt"));
            }
        }

        [Fact]
        public void LayerShowsASpriteOrTextureAndHidesOnNull()
        {
            // Setting a sprite or texture must show it; passing null must clear it and disable
            // that component.
            Run("load StorySystem", "call Layer UpdateSprite leaf", "call Layer UpdateTexture sky");
            var layer = Find("Layer");
            Assert.Equal(("leaf", true), (layer.GetComponent<Image>().sprite.name, layer.GetComponent<Image>().enabled));
            Assert.Equal(("sky", true), (layer.GetComponent<RawImage>().texture.name, layer.GetComponent<RawImage>().enabled));
            layer.GetComponent<Layer>().UpdateSprite(null);
            layer.GetComponent<Layer>().UpdateTexture(null);
            Assert.Equal((null, false), (layer.GetComponent<Image>().sprite, layer.GetComponent<Image>().enabled));
            Assert.Equal((null, false), (layer.GetComponent<RawImage>().texture, layer.GetComponent<RawImage>().enabled));
        }

        [Fact]
        public void PrologueFromTitleRevealsLettersAndAClickCompletesThenAdvances()
        {
            const string first = "チュンチュン・・・・\nチュンチュン・・・・";
            // After half a second only a non-empty prefix of the first line may show. A tap must
            // complete the line, and another tap plus a second must move to the next line.
            Run("load Title", "click Prologue", "wait 0.5");
            Assert.Equal("Prologue", Host.SceneName);
            var shown = Text("Canvas/Story");
            Assert.True(shown.Length > 0 && shown.Length < first.Length && first.StartsWith(shown), shown);
            Run("tap");
            Assert.Equal(first, Text("Canvas/Story"));
            Run("tap", "wait 1");
            Assert.Equal("「ん・・・・・」", Text("Canvas/Story"));
        }

        [Fact]
        public void PrologueClicksChangeNothingAfterTheLastLine()
        {
            Run("load Prologue");
            // A hundred taps must not push the prologue past its last line, and a later tap must
            // leave that line in place.
            for (var i = 0; i < 100; i++) Run("tap");
            Run("wait 4");
            Assert.Equal("その時、カードが光り始めた", Text("Canvas/Story"));
            Run("tap", "wait 1");
            Assert.Equal("その時、カードが光り始めた", Text("Canvas/Story"));
        }
    }
}
