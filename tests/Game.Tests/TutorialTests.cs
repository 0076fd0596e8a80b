/*
 * Drives the FirstCard and BattleTutorial scenes through scripted command runs, then checks the
 * player prefs, sprite names and next scene they leave behind. The starter-pick tests seed or
 * clear prefs, click through the picks and read back deck slots, card levels and story flags. The
 * battle tests arrange a deck with StartTutorial, replay the shared step arrays in order and
 * compare enemy hands and round results.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TutorialTests : GameTest
    {
        /// <summary>
        /// Reads the sprite name of a found object's SpriteRenderer, since most checks compare what
        /// an object shows rather than its state.
        /// </summary>
        static string Sprite(string name) => Find(name).GetComponent<SpriteRenderer>().sprite.name;
        /// <summary>
        /// Reports the scene the loading object will open next, which is how the tests see the
        /// hand-off to the story.
        /// </summary>
        static string Loading() => Find("NowLoading(Clone)").GetComponent<NowLoading>().nextscene;

        /// <summary>The card numbers on offer, as "show" lists them.</summary>
        int[] Offer() => Regex.Matches(Run("show"), @"Card\(Clone\) at .* sprite card(\d+)").Select(m => int.Parse(m.Groups[1].Value)).ToArray();

        [Fact]
        public void StarterPickSavesTheDeckAndGoesOnToTheStory()
        {
            // Leftovers in a fourth slot and a stray card level, which the pick is expected to
            // clear to 0.
            PlayerPrefs.SetInt("deck3", 6);
            PlayerPrefs.SetInt("card6", 5);
            // Clicking a card before the first message is dismissed must not pick it: firstcard
            // stays 0 and Card1 remains.
            Run("load FirstCard", "wait 0.1", "click Card1");
            Assert.Equal(0, Pref("firstcard"));
            Assert.NotNull(Find("Card1"));

            // Picks card 2 (Card1), then two offered clones. The first pick gets level 5 and the
            // others level 3.
            Run("click TutorialMessage", "click Card1", "click TutorialMessage", "click Card(Clone)",
                "click TutorialMessage", "click Card(Clone)", "wait 1.1");
            Assert.Equal(new[] { "card2", "card3", "card5" }, new[] { "Card0", "Card1", "Card2" }.Select(Sprite));
            Assert.Null(Find("Card3"));
            Assert.Equal(new[] { 2, 3, 5, 0, 0 }, Enumerable.Range(0, 5).Select(i => Pref("deck" + i)));
            Assert.Equal(new[] { 5, 3, 3, 0 }, new[] { 2, 3, 5, 6 }.Select(n => Pref("card" + n)));
            Assert.Equal(new[] { 2, 3, 5 }, new[] { "firstcard", "secondcard", "thirdcard" }.Select(Pref));
            Assert.Equal(0, Pref("mainstory"));

            // The pick is saved before these clicks, but mainstory only moves to 1 once the last
            // message is reached.
            Run("click TutorialMessage", "click TutorialMessage");
            Assert.Equal("firstcardmessage5", Sprite("TutorialMessage"));
            Assert.Equal(1, Pref("mainstory"));
            Assert.Equal("StorySystem", Loading());
        }

        [Theory]
        [InlineData(2, new[] { 3, 4 }, new[] { 5, 6 })]
        [InlineData(4, new[] { 5, 6 }, new[] { 1, 2 })]
        [InlineData(6, new[] { 1, 2 }, new[] { 3, 4 })]
        public void OffersWrapRoundThePairsAndPicksSetTheirStoryFlags(int first, int[] second, int[] third)
        {
            // Card objects are zero-based, so card n is clicked as Card(n-1).
            Run("load FirstCard", "wait 0.1", "click TutorialMessage", "click Card" + (first - 1), "click TutorialMessage");
            Assert.Equal(second, Offer());
            Run("click Card(Clone)", "click TutorialMessage");
            Assert.Equal(third, Offer());
            Run("click Card(Clone)");
            // Each picked card n sets flag story(5 + (n-1)/2) to 1 for even n and 0 for odd n. For
            // first 2, story5 becomes 1; for its third pick 5, story7 becomes 0. The assertion
            // takes the clicked clone to be the first card listed.
            foreach (var card in new[] { first, second[0], third[0] })
                Assert.Equal(1 - card % 2, Pref("story" + (5 + (card - 1) / 2)));
        }

        /// <summary>Arranges the deck the starter pick leaves and loads the tutorial, up to its first message.</summary>
        void StartTutorial(int deck0, int deck2)
        {
            int[] deck = { deck0, 0, deck2 };
            // The middle slot takes the lowest card from 1 to 6 that is not already used, so (1,
            // 5) gives 2.
            deck[1] = Enumerable.Range(1, 6).First(n => n != deck0 && n != deck2);
            for (var i = 0; i < 3; i++)
            {
                PlayerPrefs.SetInt("deck" + i, deck[i]);
                // Levels match what the starter pick writes: 5 for slot 0 and 3 for the others.
                PlayerPrefs.SetInt("card" + deck[i], i == 0 ? 5 : 3);
            }
            Run("load BattleTutorial", "wait 1.1");
        }

        /// <summary>The enemy cards still in play, by what they show.</summary>
        static string[] EnemyCards() => Enumerable.Range(0, 3).Select(i => Find("EnemyCard" + i)).Where(g => g).Select(g => g.GetComponent<SpriteRenderer>().sprite.name).ToArray();

        /// <summary>
        /// These runs differ only in their final wait. The shorter wait stops a round before its
        /// result changes.
        /// </summary>
        static readonly string[] SkillStep = { "click TutorialClick", "click TutorialClick", "wait 1.1" };
        static readonly string[] FirstRound = { "click TutorialMessage", "click TutorialClick", "click TutorialClick", "wait 1.1" };
        static readonly string[] SecondRound = { "click TutorialMessage", "click TutorialClick", "click TutorialClick", "wait 0.5" };

        [Fact]
        public void TutorialRunsItsStepsAndGoesOnToTheStory()
        {
            StartTutorial(1, 5);
            // A y of 0.6 is the message's resting place, checked again once the cut-in ends.
            Assert.Equal(0.6f, Find("TutorialMessage").transform.position.y, 3);
            Run(Enumerable.Repeat("click TutorialMessage", 5).ToArray());
            Assert.Equal("tutorialmessage5", Sprite("TutorialMessage"));
            Assert.Equal("skill1", Sprite("Skill0"));

            // The sixth message brings up the click marker over the skill.
            Run("click TutorialMessage");
            Assert.Equal(new Vector3(-0.75f, 0.93f, -9), Find("TutorialClick").transform.position);
            Run("click TutorialClick");
            Assert.Equal("skillmessage1", Sprite("TutorialSkillMessage(Clone)"));
            Run("click TutorialClick");
            Assert.Null(Find("TutorialSkillMessage(Clone)"));
            Assert.Equal("cutin_card01_himawari", Find("CutIn0/Canvas/CutInMask/CutInImage").GetComponent<UnityEngine.UI.Image>().sprite.name);
            // Three enemy cards start in play, so using the skill leaves two.
            Assert.Equal(2, EnemyCards().Length);
            Run("wait 1.1");
            Assert.Null(Find("CutIn0"));
            Assert.Equal(0.6f, Find("TutorialMessage").transform.position.y, 3);

            Run(FirstRound);
            Assert.Equal(new[] { "guu", "win" }, EnemyCards().OrderBy(n => n));
            Run(SecondRound);
            Assert.Equal("tie", Sprite("Result"));
            // After 1.7 more seconds the tied round resolves to the final result.
            Run("wait 1.7");
            Assert.Equal("win", Sprite("Result"));
            Assert.Equal(new[] { "tie", "win" }, EnemyCards().OrderBy(n => n));
            // mainstory becomes 2 whether the battle is won or lost, as the theory below also
            // checks.
            Assert.Equal(2, Pref("mainstory"));
            Assert.Equal("StorySystem", Loading());
        }

        [Theory]
        [InlineData(1, 3, "guu", "lose", "lose")]
        [InlineData(3, 4, "paa", "win", "win")]
        [InlineData(5, 2, "tyoki", "lose", "lose")]
        public void EnemyPlaysTheHandTheFirstCardBeatsAndOnlyAPositiveTotalWins(int deck0, int deck2, string enemy, string second, string final)
        {
            // The enemy's hand depends only on the slot-0 card: 1 gives guu, 3 gives paa and 5
            // gives tyoki.
            StartTutorial(deck0, deck2);
            Assert.Equal(new[] { enemy, enemy, enemy }, EnemyCards());
            // Replays the same steps as the single run above: six messages, the skill, then both
            // rounds.
            Run(Enumerable.Repeat("click TutorialMessage", 6).Concat(SkillStep).Concat(FirstRound).Concat(SecondRound).ToArray());
            Assert.Equal(second, Sprite("Result"));
            Run("wait 1.7");
            Assert.Equal(final, Sprite("Result"));
            Assert.Equal(2, Pref("mainstory"));
        }
    }
}
