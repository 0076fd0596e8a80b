// Stands in for the Unity scene files of the story scenes.
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        static void StorySystem()
        {
        }

        static void Prologue()
        {
        }
    }
}
