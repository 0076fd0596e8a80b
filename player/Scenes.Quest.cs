// Stands in for the Unity scene files of the quest map and the side-quest map.
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        static void Quest()
        {
        }

        static void SubQuest()
        {
        }
    }
}
