/*
 * Drives the Battle scene with scripted clicks and waits from the GameTest base. It checks
 * outcomes through root object names, sprite names, transforms and saved prefs. Load writes the
 * story and deck prefs and then loads the scene. PlayAll plays each card with two clicks and waits
 * for the round. Small helpers read enemy card sprites and the next scene set on the NowLoading
 * clone. The tests cover card selection, round and battle results, the end panels, continuing,
 * rewards, the enemy line-up per story, and skills.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BattleTests : GameTest
    {
        /// <summary>Saves the story and the deck (card numbers from slot 0), then loads the battle.</summary>
        void Load(int story, int substory, params int[] deck)
        {
            PlayerPrefs.SetInt("mainstory", story);
            PlayerPrefs.SetInt("substory", substory);
            // Slots at or beyond deck.Length are not written here.
            for (var i = 0; i < deck.Length; i++) PlayerPrefs.SetInt("deck" + i, deck[i]);
            Run("load Battle", "wait 0.1");
        }

        /// <summary>Plays the deck's cards in order, each with two clicks, then waits for the end panels.</summary>
        void PlayAll(int cards)
        {
            // The first click selects a card and the second plays it. The 1.1 s wait lets the
            // round finish before the next card, and the final extra wait lets the end panels
            // appear.
            for (var i = 0; i < cards; i++) Run("click Card" + i, "click Card" + i, "wait 1.1");
            Run("wait 1.1");
        }

        static string[] Names() => UnityEngine.Host.Roots().Select(g => g.name).ToArray();
        static string Sprite(string name) => Find(name).GetComponent<SpriteRenderer>().sprite.name;
        /// <summary>
        /// Enemy cards are root objects named EnemyCard…. After a round, the enemy card that played
        /// shows its result sprite and the rest show their hand.
        /// </summary>
        static string[] Enemies() => Names().Where(n => n.StartsWith("EnemyCard")).Select(Sprite).ToArray();
        static string NextScene() => Find("NowLoading(Clone)").GetComponent<NowLoading>().nextscene;

        [Fact]
        public void TheFirstClickSelectsTheSecondPlays()
        {
            Load(1, 0, 5, 1); // a Guu card in slot 0: the enemies all play Tyoki
            Run("click Card0");
            // A selected card grows from 0.08 to 0.09 scale, and choosing another card shrinks it
            // back.
            Assert.Equal(0.09f, Find("Card0").transform.localScale.x, 3);
            Run("click Card1");
            Assert.Equal(0.08f, Find("Card0").transform.localScale.x, 3);
            Run("click Card1");
            // The second click on the selected card plays it: the card moves to the play spot and
            // the Result sprite shows the round.
            Assert.Equal(new Vector3(-0.2f, 1.1f, 0), Find("Card1").transform.position);
            Assert.Equal("lose", Sprite("Result"));
            // After the wait, Result is gone and the played card leaves a CardShadow. Clicking the
            // spent slot again starts no second round, so only one enemy shows a result.
            Run("wait 1.1", "click Card1", "click Card1");
            Assert.Null(Find("Result"));
            Assert.NotNull(Find("CardShadow1"));
            Assert.Equal(new[] { "lose", "tyoki", "tyoki" }, Enemies().OrderBy(s => s));
        }

        [Fact]
        public void TheSelectionMovesPastAnEmptySlot()
        {
            // Slot 3 holds 0, an empty slot, and selection still moves between the filled slots.
            Load(2, 0, 5, 1, 3, 0, 7);
            Run("click Card4", "click Card0");
            Assert.Equal(0.08f, Find("Card4").transform.localScale.x, 3);
            Assert.Equal(0.09f, Find("Card0").transform.localScale.x, 3);
        }

        /// <summary>
        /// Each row gives the second and third card numbers, the per-round results seen on enemy
        /// cards, the battle result and the panel that appears. A win shows BattleEndClick, while a
        /// tie or loss shows Continue.
        /// </summary>
        [Theory]
        [InlineData(5, 3, "tie win win", "win", "BattleEndClick(Clone)")]
        [InlineData(1, 3, "lose tie win", "tie", "Continue")]
        [InlineData(1, 1, "lose lose win", "lose", "Continue")]
        public void TheBattleEndsWithItsResult(int second, int third, string rounds, string result, string panel)
        {
            Load(1, 0, 5, second, third);
            PlayAll(3);
            // Results are sorted because Enemies follows root order, not play order.
            Assert.Equal(rounds.Split(' '), Enemies().OrderBy(s => s));
            Assert.Equal(result, Sprite("Result"));
            Assert.NotNull(Find("BattleEndBack"));
            Assert.NotNull(Find(panel));
        }

        [Fact]
        public void ContinueStartsAFreshBattle()
        {
            Load(1, 0, 5, 1, 1);
            PlayAll(3);
            // Continue deals the enemies a fresh hand, clears results, shadows and end panels, and
            // card selection works again afterward.
            Run("click Continue", "wait 0.1");
            Assert.Equal(new[] { "tyoki", "tyoki", "tyoki" }, Enemies());
            Assert.Null(Find("Result"));
            Assert.DoesNotContain(Names(), n => n.StartsWith("CardShadow") || n == "Continue" || n == "BattleEndBack");
            Run("click Card0");
            Assert.Equal(0.09f, Find("Card0").transform.localScale.x, 3);
        }

        /// <summary>
        /// Each row gives the story, the deck, the scene expected after BattleEndClick and the
        /// saved mainstory. A story-1 win expects StorySystem and 2, and a story-1 loss expects
        /// Title and 1.
        /// </summary>
        [Theory]
        [InlineData(1, new[] { 5, 5, 5 }, "StorySystem", 2)]
        [InlineData(1, new[] { 5, 1, 1 }, "Title", 1)]
        [InlineData(15, new[] { 5, 1, 3, 15, 11 }, "Title", 3)]
        public void BattleEndClickGoesOn(int story, int[] deck, string scene, int mainstory)
        {
            Load(story, 0, deck);
            PlayAll(deck.Length);
            Run("click BattleEndClick", "wait 0.1");
            Assert.Equal(scene, NextScene());
            Assert.Equal(mainstory, Pref("mainstory"));
            if (story == 1 && scene == "StorySystem")
            {
                // Exactly one of card1 to card18 must be at level 1, since Single throws on none
                // or several. That number must also be the saved substory and the ResultStoryGet
                // sprite.
                var dropped = Enumerable.Range(1, 18).Single(i => Pref("card" + i) == 1);
                Assert.Equal(dropped, Pref("substory"));
                Assert.Equal("card" + dropped, Sprite("ResultStoryGet"));
            }
        }

        /// <summary>
        /// Each row gives the story, substory, deck, card won, its saved rarity and the deck slot
        /// expected to hold it. With five cards in the deck no slot is checked.
        /// </summary>
        [Theory]
        [InlineData(4, 0, new[] { 1, 1, 1 }, 19, 3, "deck3")]
        [InlineData(8, 0, new[] { 5, 1, 3, 15 }, 20, 3, "deck4")]
        [InlineData(11, 0, new[] { 5, 1, 3, 15, 11 }, 21, 3, null)]
        [InlineData(2, 7, new[] { 5, 1, 3 }, 7, 3, "deck3")]
        public void AWonBattleGivesItsCard(int story, int substory, int[] deck, int card, int rarity, string slot)
        {
            Load(story, substory, deck);
            PlayAll(deck.Length);
            Assert.Equal(rarity, Pref("card" + card));
            Assert.Equal("card" + card, Sprite("ResultCardGet"));
            if (slot != null) Assert.Equal(card, Pref(slot));
            // The slots that were played keep their cards.
            Assert.Equal(deck, Enumerable.Range(0, deck.Length).Select(i => Pref("deck" + i)));
            // maxstory takes the story number only after a main-story battle, and a substory win
            // leaves it at 0.
            Assert.Equal(substory > 0 ? 0 : story, Pref("maxstory"));
            Run("click BattleEndClick", "wait 0.1");
            Assert.Equal("StorySystem", NextScene());
            if (substory > 0) Assert.Equal(0, Pref("substory"));
            // A substory win clears substory and keeps mainstory, while a main-story win advances
            // mainstory by one.
            Assert.Equal(substory > 0 ? story : story + 1, Pref("mainstory"));
        }

        /// <summary>
        /// Each row gives the story, substory, deck size, enemy count, first enemy sprite (null
        /// when unchecked), skybox and BGM clip. Before story 2 with no substory, every enemy must
        /// show the first sprite.
        /// </summary>
        [Theory]
        [InlineData(0, 0, 3, 3, "tyoki", "skybox", "battle1")]
        [InlineData(4, 0, 3, 3, "leader4", "skybox", "battle2")]
        [InlineData(8, 0, 3, 4, "leader8", "skybox", "battle2")]
        [InlineData(11, 0, 3, 5, "leader11", "skybox", "battle3")]
        [InlineData(3, 0, 3, 2, null, "skybox", "battle1")]
        [InlineData(0, 11, 2, 3, "card11", "starskybox", "battle1")]
        [InlineData(0, 7, 4, 4, "card7", "skybox", "battle1")]
        public void TheEnemyLineFollowsTheStory(int story, int substory, int cards, int enemies, string first, string skybox, string bgm)
        {
            // The deck is the first "cards" entries of 5, 1, 3, 15.
            Load(story, substory, new[] { 5, 1, 3, 15 }.Take(cards).ToArray());
            Assert.Equal(enemies, Enemies().Length);
            if (first != null) Assert.Equal(first, Sprite("EnemyCard0"));
            if (story < 2 && substory == 0) Assert.All(Enemies(), s => Assert.Equal(first, s));
            Assert.Equal(skybox, RenderSettings.skybox.name);
            Assert.Equal(bgm, Find("BattleManager").GetComponent<AudioSource>().clip.name);
        }

        /// <summary>
        /// Each row gives a card number, its saved rarity, the expected skill icon number and the
        /// skill name. That card is in slot 0 and card 7 in slot 1.
        /// </summary>
        [Theory]
        [InlineData(5, 5, 1, "Erase")]
        [InlineData(15, 4, 2, "Fix")]
        [InlineData(3, 4, 3, "Again")]
        [InlineData(1, 4, 4, "DontUse")]
        [InlineData(11, 4, 5, "Change")]
        [InlineData(5, 4, 6, "Reset")]
        public void ASkillPlaysItsCutInAndWorks(int card, int rarity, int skill, string name)
        {
            PlayerPrefs.SetInt("card" + card, rarity);
            Load(1, 0, card, 7);
            // One round is played with Card1 before Skill0 is opened, so Again and Reset have a
            // played card to give back.
            Run("click Card1", "click Card1", "wait 1.1", "click Skill0");
            Assert.Equal("skill" + skill, Sprite("Skill0"));
            Assert.Equal("skillmessage" + skill, Sprite("SkillMessage(Clone)"));
            Run("click OK");
            Assert.Null(Find("SkillMessage(Clone)"));
            // The card number is padded to two digits, so card 5 expects a sprite starting
            // "cutin_card05_".
            Assert.StartsWith($"cutin_card{card:00}_", Find("CutIn0/Canvas/CutInMask/CutInImage").GetComponent<UnityEngine.UI.Image>().sprite.name);
            Run("wait 1.1");
            Assert.Null(Find("CutIn0"));
            var names = Names();
            // Every skill except Reset leaves SkillShadow0 over the used skill.
            Assert.Equal(name != "Reset", names.Contains("SkillShadow0"));
            switch (name)
            {
                case "Erase": Assert.Equal(2, Enemies().Length); break;
                case "Fix": Assert.Contains("ShowSignsForSkill", names); break;
                case "DontUse": Assert.Contains(names, n => n.StartsWith("BigX")); break;
                case "Change":
                    Assert.Contains(names, n => n.StartsWith("Change"));
                    Assert.Equal(3, Enemies().Distinct().Count()); // the played card's result, the old hand and the new one
                    break;
                default: // Again and Reset give the played card back
                    Assert.DoesNotContain("CardShadow1", names);
                    Assert.True(Find("Card1").GetComponent<BattleCardClick>().isCardAlive);
                    if (name == "Reset") Assert.Equal(3, Enemies().Count(s => s == "tyoki"));
                    break;
            }
        }

        [Fact]
        public void ACardPlayedDuringACutInStillEndsTheBattle()
        {
            // Card 15 at rarity 4 is the same setup the Cancel test uses to open Skill0. The whole
            // deck is then played during the cut-in, and the battle must still reach its end
            // panels.
            PlayerPrefs.SetInt("card15", 4);
            Load(1, 0, 15, 7, 1);
            Run("click Skill0", "click OK");
            PlayAll(3);
            Assert.NotNull(Find("BattleEndBack"));
        }

        [Fact]
        public void CancelClosesThePromptUnused()
        {
            PlayerPrefs.SetInt("card15", 4);
            Load(1, 0, 15, 7);
            // Cancel must leave no prompt, cut-in, skill shadow or Fix marker behind. Card
            // selection must still work and the skill must open again.
            Run("click Skill0", "click Cancel", "wait 1.1");
            Assert.DoesNotContain(Names(), n => n.StartsWith("SkillMessage") || n.StartsWith("CutIn") || n.StartsWith("SkillShadow") || n == "ShowSignsForSkill");
            Run("click Card0");
            Assert.Equal(0.09f, Find("Card0").transform.localScale.x, 3);
            Run("click Skill0");
            Assert.NotNull(Find("SkillMessage(Clone)"));
        }
    }
}
