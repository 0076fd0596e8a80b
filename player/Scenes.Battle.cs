// Stands in for the Unity scene files of the card battle.
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        static void Battle()
        {
        }
    }
}
