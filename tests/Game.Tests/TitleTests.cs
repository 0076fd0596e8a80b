/*
 * Checks the Title scene's buttons and the scenes they lead to: new game, debug data with
 * continue, notice closing, credits and the loading screen. It also checks StorySelect's routing
 * by saved progress and the StaffCredit timeline. Loading screens are counted as
 * "NowLoading(Clone)" roots.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class TitleTests : GameTest
    {
        static int Loadings() => Host.Roots().Count(g => g.name == "NowLoading(Clone)");

        [Fact]
        public void NewGameClearsTheSavesAndGoesOnThroughOneLoadingScreen()
        {
            PlayerPrefs.SetInt("card1", 4);
            // Two calls must still give one loading screen, headed for StorySelect, and card1 must
            // be cleared to 0.
            Run("load Title", "call NewGame StartNewGame", "call NewGame StartNewGame");
            Assert.Equal(1, Loadings());
            Assert.Equal("StorySelect", Find("NowLoading(Clone)").GetComponent<NowLoading>().nextscene);
            Assert.Equal(0, Pref("card1"));
            // StorySelect writes mainstory back, and is all that stays saved.
            Assert.Equal("mainstory=0\n", Run("wait 3", "prefs").Replace("\r", ""));
        }

        [Fact]
        public void DebugDataIsSavedAndContinueKeepsIt()
        {
            // Debug data and Continue must leave Title. After Host.Reset, cards 1 to 21 must still
            // be at level 4 and maxstory at 15.
            Run("load Title", "call Debug AllDataforDebug", "call Continue OnClick", "wait 3");
            Assert.NotEqual("Title", Host.SceneName);
            Host.Reset();
            Assert.All(Enumerable.Range(1, 21), i => Assert.Equal(4, Pref("card" + i)));
            Assert.Equal(15, Pref("maxstory"));
        }

        [Fact]
        public void NoticeCloseRemovesThePanel()
        {
            Run("load Title", "click Close");
            Assert.Null(Find("Notice"));
        }

        [Fact]
        public void LoadingScreenCyclesItsDotsFollowsProgressThenHoldsAFullBarOneSecond()
        {
            Run("load Title", "call Credit OnClick");
            var text = Find("NowLoading(Clone)/Text").GetComponent<Text>();
            var bar = Find("NowLoading(Clone)/Bar").GetComponent<Image>();
            var fills = new float[4];
            for (var i = 0; i < 4; i++)
            {
                // Each 0.016-second wait must add one dot, from one to four, while the bar's fill
                // is recorded.
                Run("wait 0.016");
                Assert.Equal("Now Loading" + new string('.', i + 1), text.text);
                fills[i] = bar.fillAmount;
            }
            Assert.True(fills[0] < fills[1] && fills[1] < fills[2] && fills[2] < fills[3] && fills[3] < 0.9f, string.Join(" ", fills)); // the bar follows progress
            // After 0.9 more seconds the bar must be full while the scene is still Title; the
            // switch to StaffCredit must come within the next 0.2 seconds.
            Run("wait 0.9");
            Assert.Equal(1f, bar.fillAmount);
            Assert.Equal("Title", Host.SceneName);
            Run("wait 0.2");
            Assert.Equal("StaffCredit", Host.SceneName);
        }

        [Theory]
        [InlineData("firstcard", "StorySystem")]
        [InlineData("secondcard", "StorySystem")]
        [InlineData("thirdcard", "StorySystem")]
        [InlineData("substory", "Battle")]
        [InlineData("", "StorySystem")]
        public void StorySelectRoutesByTheSavedProgress(string key, string scene)
        {
            // Any one key set to 1 must lead to StorySystem, except substory, which must lead to
            // Battle. With no key set, StorySystem must be reached and mainstory written.
            if (key != "") PlayerPrefs.SetInt(key, 1);
            Run("load StorySelect", "wait 0.016");
            Assert.Equal(scene, Host.SceneName);
            Assert.Equal(key == "", Run("prefs").Contains("mainstory="));
        }

        [Fact]
        public void StaffCreditFadesInSwapsFadesOutThenLoadsTitle()
        {
            // Cumulative times: credit1 fully shown at 1 s and faded out at 3.9 s, credit2 fully
            // shown at 6.5 s and faded out at 7.95 s. No loading screen may appear until after
            // that, one must appear by 8.15 s, and Title must be reached 2 s later.
            Run("load StaffCredit", "wait 1");
            var sprite = Find("StaffCredit").GetComponent<SpriteRenderer>();
            Assert.Equal(("credit1", 1f), (sprite.sprite.name, sprite.color.a));
            Run("wait 2.9");
            Assert.Equal(("credit1", 0f), (sprite.sprite.name, sprite.color.a));
            Run("wait 2.6");
            Assert.Equal(("credit2", 1f), (sprite.sprite.name, sprite.color.a));
            Run("wait 1.45");
            Assert.Equal(0f, sprite.color.a);
            Assert.Equal(0, Loadings());
            Run("wait 0.2");
            Assert.Equal(1, Loadings());
            Assert.Equal("Title", Find("NowLoading(Clone)").GetComponent<NowLoading>().nextscene);
            Run("wait 2");
            Assert.Equal("Title", Host.SceneName);
        }
    }
}
