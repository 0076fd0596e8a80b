// Stands in for the Unity scene files of the field viewer.
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        static void Field()
        {
        }
    }
}
