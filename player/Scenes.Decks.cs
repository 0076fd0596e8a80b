// Stands in for the Unity scene files of the deck editors and the skill list.
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        static void DeckEdit()
        {
        }

        static void CardList()
        {
        }

        static void SkillList()
        {
        }
    }
}
