// Stands in for the Unity scene files of the quest map and the side-quest map.
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>A map button: IdentifyButton saves which story it stands for and starts the loading screen.</summary>
        static GameObject QuestButtonPrefab()
        {
            var button = Prefab(Pictured("Button", "button", typeof(BoxCollider2D), typeof(IdentifyButton)));
            button.GetComponent<IdentifyButton>().NowLoading = NowLoadingPrefab();
            return button;
        }

        static void Quest()
        {
            MainCamera(typeof(QuestCameraController));
            var manager = Make("ButtonManager", typeof(ButtonManager)).GetComponent<ButtonManager>();
            manager.Button = QuestButtonPrefab();
            manager.ButtonSprite = Arts("story", 13, 3);
        }

        static void SubQuest()
        {
            MainCamera(typeof(QuestCameraController));
            var manager = Make("SubManager", typeof(SubManager)).GetComponent<SubManager>();
            manager.Button = QuestButtonPrefab();
            manager.ButtonSprite = Arts("substory", 21);
        }
    }
}
