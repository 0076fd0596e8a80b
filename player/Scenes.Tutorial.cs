// Stands in for the Unity scene files of the starter-card pick and the battle tutorial.
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        static void FirstCard()
        {
        }

        static void BattleTutorial()
        {
        }
    }
}
