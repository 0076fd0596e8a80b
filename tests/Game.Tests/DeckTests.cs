/*
 * Exercises the DeckEdit, CardList and SkillList scenes. Held cards are set as card prefs and deck
 * slots as deck prefs, then scripted clicks and direct method calls are run. The tests check which
 * slot gets which card, what art and markers show, and what is saved. Hold gives cards level 3,
 * Art reads a UI Image sprite name, and Shown reads whether a named child is active. One check
 * also reads the saved prefs text file under persistentDataPath.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class DeckTests : GameTest
    {
        static void Hold(params int[] cards)
        {
            foreach (var c in cards) PlayerPrefs.SetInt("card" + c, 3);
        }

        static string Art(string name) => Find(name).GetComponent<Image>().sprite.name;
        static bool Shown(string name, string child) => Find(name).transform.Find(child).gameObject.activeSelf;

        [Fact]
        public void DeckEditShowsHeldCardsAndSavesTheSlotSet()
        {
            Hold(3, 5, 7);
            // Card 2 at level 2 must not be listed, while the level-3 cards are.
            PlayerPrefs.SetInt("card2", 2);
            PlayerPrefs.SetInt("deck0", 3);
            Run("load DeckEdit", "wait 0.1");
            Assert.NotNull(Find("Content/Card5"));
            Assert.Null(Find("Content/Card2"));
            Assert.Equal("card3", Art("DeckCanvas/Deck0"));
            // A card already in a slot shows its Shadow, and DeckNum shows the slot index plus
            // one: slot 0 shows "1" and slot 1 shows "2".
            Assert.True(Shown("Card3", "Shadow"));
            Assert.Equal("1", Find("Card3/DeckNum").GetComponent<Text>().text);
            Assert.False(Shown("Card5", "Shadow"));

            // A quick press and release of Card5 with slot 1 selected counts as a click. It puts
            // card 5 in slot 1, saves it and clears the slot selection.
            Run("call Deck1 DeckClicked", "call Card5 PointerDown", "call Card5 PointerUp", "wait 0.1");
            Assert.Equal(5, Pref("deck1"));
            // The new slot must reach the prefs file on disk, not only memory.
            Assert.Contains("deck1=5", File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt")));
            Assert.Equal("card5", Art("DeckCanvas/Deck1"));
            Assert.Equal("2", Find("Card5/DeckNum").GetComponent<Text>().text);
            Assert.False(Shown("DeckCanvas/Deck1", "IsSelected"));
        }

        [Fact]
        public void DeckEditSlotClicksToggleAndSwitchTheSelection()
        {
            // Clicking the selected slot again deselects it, and clicking another slot moves the
            // selection there.
            Run("load DeckEdit", "wait 0.1", "call Deck0 DeckClicked");
            var editor = Find("DeckEdit").GetComponent<DeckEditController>();
            Assert.True(Shown("DeckCanvas/Deck0", "IsSelected") && editor.isSelected);
            Run("call Deck0 DeckClicked");
            Assert.False(Shown("DeckCanvas/Deck0", "IsSelected") || editor.isSelected);
            Run("call Deck0 DeckClicked", "call Deck2 DeckClicked");
            Assert.False(Shown("DeckCanvas/Deck0", "IsSelected"));
            Assert.True(Shown("DeckCanvas/Deck2", "IsSelected") && editor.isSelected);
            Assert.Equal(2, editor.selectedDeckNum);
        }

        [Fact]
        public void DeckEditCardReplacesTheSlotCardAndFreesIt()
        {
            Hold(3, 5);
            PlayerPrefs.SetInt("deck0", 3);
            // Replacing card 3 in slot 0 hides card 3's Shadow and shows card 5's.
            Run("load DeckEdit", "wait 0.1", "call Deck0 DeckClicked", "call Card5 PointerDown", "call Card5 PointerUp", "wait 0.1");
            Assert.Equal(5, Pref("deck0"));
            Assert.False(Shown("Card3", "Shadow"));
            Assert.True(Shown("Card5", "Shadow"));
            // The freed card can go into another slot.
            Run("call Deck1 DeckClicked", "call Card3 PointerDown", "call Card3 PointerUp");
            Assert.Equal(3, Pref("deck1"));
        }

        /// <summary>
        /// Each row must leave slot 0 at card 3 and slot 1 empty. A card already in a slot, no
        /// selected slot, or a 0.6 s hold all change nothing.
        /// </summary>
        [Theory]
        [InlineData("call Deck1 DeckClicked", "call Card3 PointerDown", "call Card3 PointerUp")] // already in slot 0
        [InlineData("wait 0", "call Card5 PointerDown", "call Card5 PointerUp")] // no slot selected
        [InlineData("call Deck1 DeckClicked", "call Card5 PointerDown", "wait 0.6", "call Card5 PointerUp")] // held: not a click
        public void DeckEditCardClickThatChangesNothing(params string[] commands)
        {
            Hold(3, 5);
            PlayerPrefs.SetInt("deck0", 3);
            Run("load DeckEdit", "wait 0.1");
            Run(commands);
            Run("wait 0.1");
            Assert.Equal(3, Pref("deck0"));
            Assert.Equal(0, Pref("deck1"));
            Assert.Equal("emptyslot", Art("DeckCanvas/Deck1"));
        }

        static void SavedDeck()
        {
            // Cards 1, 2, 3, 7 and 9 are held, and slots 0 to 2 hold cards 1 to 3.
            Hold(1, 2, 3, 7, 9);
            for (var i = 0; i < 3; i++) PlayerPrefs.SetInt("deck" + i, i + 1);
        }

        [Fact]
        public void CardListPutsTheClickedCardInTheChosenSlot()
        {
            SavedDeck();
            // firstcard must still be 1 after slot 2 is changed.
            PlayerPrefs.SetInt("firstcard", 1);
            Run("load CardList", "wait 0.1");
            Assert.Equal(new[] { "card1", "card2", "card3", "emptyslot" }, new[] { Art("Deck0"), Art("Deck1"), Art("Deck2"), Art("Deck3") });
            Run("click Deck3", "click Card7");
            // The SelectCard marker moves onto the chosen slot.
            Assert.Equal(Find("Deck3").transform.localPosition, Find("SelectCard").transform.localPosition);
            Assert.Equal(7, Pref("deck3"));
            Assert.Equal("card7", Art("Deck3"));
            // Slot 3 chosen again: its own card and the other slots' cards are refused, a free one replaces it.
            Run("click Card7", "click Card1", "click Deck4", "click Card7");
            Assert.Equal(7, Pref("deck3"));
            Assert.Equal(0, Pref("deck4"));
            Run("click Deck3", "click Card9");
            Assert.Equal(9, Pref("deck3"));
            Assert.Equal("card9", Art("Deck3"));
            // Slot 2 leaves slot 0's key alone.
            Run("click Deck2", "click Card7");
            Assert.Equal(7, Pref("deck2"));
            Assert.Equal(1, Pref("firstcard"));
        }

        [Fact]
        public void CardListLongPressShowsTheDetailAndClickPutsItAway()
        {
            SavedDeck();
            // A 1 s press leaves DragCard0 parked at (999, 999, 0). A 1.3 s press moves it to the
            // origin with card 7's detail art, and a click parks it again.
            Run("load CardList", "wait 0.1", "call Card7 PushDown", "wait 1", "call Card7 PushUp");
            Assert.Equal(new Vector3(999, 999, 0), Find("DragCard0").transform.localPosition);
            Run("call Card7 PushDown", "wait 1.3", "call Card7 PushUp");
            Assert.Equal(Vector3.zero, Find("DragCard0").transform.localPosition);
            Assert.Equal("carddetail7", Art("DragCard0"));
            Run("click DragCard0");
            Assert.Equal(new Vector3(999, 999, 0), Find("DragCard0").transform.localPosition);
        }

        [Fact]
        public void CardListDecisionGoesToTitle()
        {
            SavedDeck();
            // The 3 s wait lets the Title scene load before NewGame is looked up.
            Run("load CardList", "wait 0.1", "click Decision", "wait 3");
            Assert.NotNull(Find("Canvas/NewGame"));
        }

        [Fact]
        public void SkillListIconsFollowTheSavedLevel()
        {
            (int card, int level, string icon)[] cases = { (1, 5, "skill0"), (2, 4, "skill3"), (3, 4, "skill2"), (5, 4, "skill5"), (6, 3, "skill6"), (9, 3, "skill2"), (15, 3, "skill1") };
            foreach (var c in cases) PlayerPrefs.SetInt("card" + c.card, c.level);
            PlayerPrefs.SetInt("card4", 2);
            Run("load SkillList", "wait 0.1");
            foreach (var c in cases) Assert.Equal(c.icon, Art("Card" + c.card + "/Skill"));
            Assert.Null(Find("Card4"));
        }

        [Fact]
        public void SkillListShowsCard21WhenOwned()
        {
            // Card 21 is listed when owned and shows the skill6 icon.
            PlayerPrefs.SetInt("card21", 3);
            Run("load SkillList", "wait 0.1");
            Assert.Equal("card21", Art("Card21"));
            Assert.Equal("skill6", Art("Card21/Skill"));
        }
    }
}
