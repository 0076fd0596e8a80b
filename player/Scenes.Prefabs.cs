// Stands in for the Unity prefabs that the battle scenes share: the battle card, its skill icon and the skill cut-in.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        static GameObject Pictured(string name, string art, params System.Type[] components)
        {
            var g = Make(name, new[] { typeof(SpriteRenderer) }.Concat(components).ToArray());
            g.GetComponent<SpriteRenderer>().sprite = Art(art);
            return g;
        }

        /// <summary>A card in the player's hand, with the OK button and shadow it instantiates.</summary>
        static GameObject BattleCardPrefab()
        {
            var card = Prefab(Pictured("BattleCard", "card", typeof(BoxCollider), typeof(BattleCardClick)));
            var click = card.GetComponent<BattleCardClick>();
            click.OKButton = Prefab(Pictured("OKButton", "ok", typeof(BoxCollider)));
            click.CardShadow = Prefab(Pictured("CardShadow", "cardshadow"));
            return card;
        }

        /// <summary>The cut-in a skill plays: Canvas/CutInMask holds CutInImage and CutInBg.</summary>
        static GameObject CutInPrefab()
        {
            var cutIn = Make("CutIn");
            var mask = Make("CutInMask", Make("Canvas", cutIn, typeof(RectTransform)), typeof(RectTransform), typeof(Image));
            Make("CutInImage", mask, typeof(RectTransform), typeof(Image));
            Make("CutInBg", mask, typeof(RectTransform), typeof(Image));
            return Prefab(cutIn);
        }

        /// <summary>A card's skill icon, with its shadow, cut-in and the OK/Cancel prompt.</summary>
        static GameObject SkillPrefab()
        {
            var skill = Prefab(Pictured("Skill", "skill", typeof(BoxCollider), typeof(CardSkill)));
            var cardSkill = skill.GetComponent<CardSkill>();
            cardSkill.CutinObj = CutInPrefab();
            cardSkill.SkillShadow = Prefab(Pictured("SkillShadow", "skillshadow"));
            var message = Pictured("SkillMessage", "skillmessage");
            Make("OK", message, typeof(OKClick), typeof(BoxCollider)).At(-0.2f, -0.2f, -0.1f);
            Make("Cancel", message, typeof(CancelClick), typeof(BoxCollider)).At(0.2f, -0.2f, -0.1f);
            cardSkill.SkillMessage = Prefab(message);
            cardSkill.SkillMessageSprite = Arts("skillmessage", 7, 0);
            cardSkill.SkillSprite = Arts("skill", 7, 0);
            return skill;
        }
    }
}
