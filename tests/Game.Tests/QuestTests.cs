/*
 * Checks that the Quest and SubQuest scenes make one "Button(Clone)" root per unlocked story or
 * held card, with the matching story number, sprite, position and collider. Clicking a button must
 * save the choice to player prefs and open a single loading screen for StorySystem, even when
 * clicked twice. The last test checks the camera size for two screen shapes.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class QuestTests : GameTest
    {
        static GameObject[] Buttons() => Host.Roots().Where(g => g.name == "Button(Clone)").ToArray();
        static GameObject[] Loadings() => Host.Roots().Where(g => g.name == "NowLoading(Clone)").ToArray();

        [Theory]
        [InlineData(0)]
        [InlineData(15)]
        public void QuestShowsAButtonForEachStoryFrom3ToMaxstory(int maxstory)
        {
            // The stories expected are 3 to maxstory. For 0 the range count is Max(0, −2) = 0, so
            // no buttons; for 15 it is 13 buttons, stories 3 to 15, the last being buttons[12].
            PlayerPrefs.SetInt("maxstory", maxstory);
            Run("load Quest", "wait 0.1");
            var buttons = Buttons();
            var stories = Enumerable.Range(3, System.Math.Max(0, maxstory - 2)).ToArray();
            Assert.Equal(stories, buttons.Select(b => b.GetComponent<IdentifyButton>().StoryNum));
            Assert.Equal(stories.Select(k => "story" + k), buttons.Select(b => b.GetComponent<SpriteRenderer>().sprite.name));
            if (maxstory < 15) return;
            Assert.Equal(new Vector3(-7.5f, 4.6f, 1f), buttons[0].transform.position);
            Assert.Equal(new Vector3(-5.5f, 4.1f, 2f), buttons[1].transform.position);
            Assert.Equal(new Vector3(6.4f, -2.8f, 13f), buttons[12].transform.position);
            Assert.Equal(new Vector2(-0.4f, -0.4f), buttons[5].GetComponent<BoxCollider2D>().offset);
        }

        [Fact]
        public void QuestClickSavesFlashbackAndLoadsStorySystemOnce()
        {
            PlayerPrefs.SetInt("maxstory", 6);
            // With maxstory 6 the buttons are stories 3 to 6, so the second one, story 4, is what
            // flashback must hold.
            Run("load Quest", "wait 0.1", "click Button(Clone)#2", "click Button(Clone)#2");
            Assert.Equal(4, Pref("flashback"));
            // The value must also reach the PlayerPrefs.txt file in the persistent data folder,
            // not just memory.
            Assert.Contains("flashback=4", File.ReadAllLines(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt")));
            Assert.Equal("StorySystem", Assert.Single(Loadings()).GetComponent<NowLoading>().nextscene);
            Run("wait 2");
            Assert.Equal("StorySystem", Host.SceneName);
        }

        [Fact]
        public void SubQuestShowsHeldCardsInTheirSlots()
        {
            // Of the five cards set, only 2, 7 and 18 must get buttons: card 5 has level 0, and
            // card 19 gets none despite level 4. Each button's StoryNum is 100 plus its card
            // number.
            foreach (var (card, level) in new[] { (2, 1), (5, 0), (7, 3), (18, 4), (19, 4) }) PlayerPrefs.SetInt("card" + card, level);
            Run("load SubQuest", "wait 0.1");
            var buttons = Buttons();
            Assert.Equal(new[] { 102, 107, 118 }, buttons.Select(b => b.GetComponent<IdentifyButton>().StoryNum));
            Assert.Equal(new[] { "substory2", "substory7", "substory18" }, buttons.Select(b => b.GetComponent<SpriteRenderer>().sprite.name));
            Assert.Equal(new[] { new Vector3(-4.5f, 3, 0), new Vector3(-7.5f, 0, 0), new Vector3(7.5f, -3, 0) }, buttons.Select(b => b.transform.position));
            Assert.All(buttons, b => Assert.Equal(new Vector3(0.8f, 0.8f, 0.8f), b.transform.localScale));
        }

        [Fact]
        public void SubQuestClickSavesSubstoryEvenWhenPressedTwice()
        {
            PlayerPrefs.SetInt("card7", 2);
            // Two clicks must still save substory 7, leave flashback at 0 and give exactly one
            // loading screen.
            Run("load SubQuest", "wait 0.1", "click Button(Clone)", "click Button(Clone)");
            Assert.Equal(7, Pref("substory"));
            Assert.Equal(0, Pref("flashback"));
            Assert.Equal("StorySystem", Assert.Single(Loadings()).GetComponent<NowLoading>().nextscene);
            Run("wait 2");
            Assert.Equal("StorySystem", Host.SceneName);
        }

        [Theory]
        [InlineData(1024, 768, 7)]
        [InlineData(1350, 1000, 6)]
        public void CameraSizeFollowsTheAspect(int width, int height, float size)
        {
            // Aspect 1024/768 ≈ 1.33 expects size 7, and 1350/1000 = 1.35 expects size 6.
            Run($"screen {width} {height}", "load SubQuest", "wait 0.1");
            Assert.Equal(size, Camera.main.orthographicSize);
        }
    }
}
