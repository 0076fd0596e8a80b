// Stands in for the Unity scene files of the deck editors and the skill list.
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>A UI object showing the art, under the parent.</summary>
        static GameObject DeckImage(string name, GameObject parent, string art, params System.Type[] components)
        {
            // Every DeckImage gets a RectTransform and an Image from Make; the extra components
            // are added after the sprite is set, in the order given.
            var g = Make(name, parent, typeof(RectTransform), typeof(Image));
            g.GetComponent<Image>().sprite = Art(art);
            foreach (var c in components) g.AddComponent(c);
            return g;
        }

        static void DeckEdit()
        {
            MainCamera();
            Make("DeckEdit", typeof(DeckEditController));
            // Inner calls run first, so this builds Canvas, then Scroll View under it, then
            // Viewport under that.
            var viewport = Make("Viewport", Make("Scroll View", Make("Canvas", typeof(RectTransform)), typeof(RectTransform)), typeof(RectTransform));
            // Card is built at the scene root as a template, gets its Shadow and DeckNum children,
            // and only then is handed to Prefab.
            var card = Make("Card", typeof(RectTransform), typeof(Image), typeof(CardController));
            DeckImage("Shadow", card, "cardshadow");
            Make("DeckNum", card, typeof(RectTransform), typeof(Text));
            var lineUp = Make("Content", viewport, typeof(RectTransform), typeof(CardLineUpController)).GetComponent<CardLineUpController>();
            lineUp.Card = Prefab(card);
            lineUp.cardsprite = Arts("card", 21);
            var deckCanvas = Make("DeckCanvas", typeof(RectTransform));
            // Five deck slots with decknum 0 to 4, spaced 250 apart: x = -500, -250, 0, 250, 500,
            // all at y = -250.
            for (var i = 0; i < 5; i++)
            {
                var slot = DeckImage("Deck" + i, deckCanvas, "emptyslot", typeof(DeckController)).At(-500 + 250 * i, -250);
                slot.GetComponent<DeckController>().decknum = i;
                // Each slot gets its own freshly made card1 to card21 sprites, not an array shared
                // with the other slots or the line-up.
                slot.GetComponent<DeckController>().cardsprite = Arts("card", 21);
                DeckImage("IsSelected", slot, "selectframe");
                Make("DeckNum", slot, typeof(RectTransform), typeof(Text));
            }
            // The BoxCollider is what lets Physics.RaycastAll find this object, since that method
            // tests box colliders only.
            Make("CardLongPress", typeof(BoxCollider), typeof(CardLongPressController)).At(0, 1);
        }

        static void CardList()
        {
            // One loading-screen prefab is shared by every ClickAction in this scene, the Decision
            // button included.
            var nowLoading = NowLoadingPrefab();
            var canvas = Make("Canvas", typeof(RectTransform));
            for (var i = 0; i < 5; i++)
            {
                // Deck0 to Deck4 carry DeckDate, DeckCard and ClickAction; Deck5 and Deck6 below
                // get Deck4Deck5 instead.
                var slot = DeckImage("Deck" + i, canvas, "emptyslot", typeof(DeckDate), typeof(DeckCard), typeof(ClickAction));
                slot.GetComponent<DeckDate>().CardSprite = Arts("card", 21);
                slot.GetComponent<ClickAction>().NowLoading = nowLoading;
            }
            DeckImage("Deck5", canvas, "emptyslot", typeof(Deck4Deck5));
            DeckImage("Deck6", canvas, "emptyslot", typeof(Deck4Deck5));
            DeckImage("SelectCard", canvas, "selectframe");
            DeckImage("Decision", canvas, "decision", typeof(ClickAction)).GetComponent<ClickAction>().NowLoading = nowLoading;
            // Parked at (999, 999), far from the rest of the UI, until something moves it.
            DeckImage("DragCard0", canvas, "carddetail", typeof(BigUpDragCard), typeof(ClickAction)).At(999, 999);
            var card = Make("Card", typeof(RectTransform), typeof(Image), typeof(ClickChange), typeof(longTouch), typeof(DragContent));
            card.GetComponent<longTouch>().CardDetail = Arts("carddetail", 21);
            // Builds Canvas/Cards/GetCard; the inner Make for Cards runs first.
            var getCard = Make("GetCard", Make("Cards", canvas, typeof(RectTransform)), typeof(RectTransform), typeof(GetCard)).GetComponent<GetCard>();
            getCard.Card = Prefab(card);
            getCard.CardSprite = Arts("card", 21);
        }

        static void SkillList()
        {
            var card = Make("Card", typeof(RectTransform), typeof(Image));
            // Passing 0 as the first number gives skill0 to skill6, seven sprites numbered from
            // zero.
            DeckImage("Skill", card, "skill", typeof(Skill)).GetComponent<Skill>().CardSprite = Arts("skill", 7, 0);
            var skills = Make("Skills", Make("Canvas", typeof(RectTransform)), typeof(RectTransform));
            var getSkill = Make("GetSkill", skills, typeof(RectTransform), typeof(GetSkill)).GetComponent<GetSkill>();
            getSkill.Card = Prefab(card);
            getSkill.CardSprite = Arts("card", 21);
        }
    }
}
