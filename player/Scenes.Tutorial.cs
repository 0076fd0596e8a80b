// Stands in for the Unity scene files of the starter-card pick and the battle tutorial.
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        static void FirstCard()
        {
            MainCamera(typeof(CardCameraController));
            // One boss prefab is given to both the manager and the message controller below, so
            // both hold the same object.
            var boss = Prefab(Pictured("TutorialBoss", "tutorialboss"));
            var manager = Make("FirstCardManager", typeof(FirstCardManager)).GetComponent<FirstCardManager>();
            manager.Card = Prefab(Pictured("Card", "card", typeof(BoxCollider), typeof(CardClick)));
            // Only card1 to card6 here, not the 21 cards of the battle scenes.
            manager.CardSprite = Arts("card", 6);
            manager.TutorialBoss = boss;
            // The message starts on firstcardmessage0 at z = -9.1, just in front of the camera at
            // z = -10. MessageSprite numbers from 0, so its index 0 is this same starting picture.
            var message = Pictured("TutorialMessage", "firstcardmessage0", typeof(BoxCollider), typeof(TutorialMessageController)).At(0, 0.6f, -9.1f);
            var controller = message.GetComponent<TutorialMessageController>();
            controller.MessageSprite = Arts("firstcardmessage", 13, 0);
            controller.NowLoading = NowLoadingPrefab();
            controller.TutorialBoss = boss;
            // StorySystem is a name registered in Scenes.Register.
            controller.nextscene = "StorySystem";
        }

        static void BattleTutorial()
        {
            MainCamera(typeof(CardCameraController));
            var nowLoading = NowLoadingPrefab();
            // The card prefab is kept so that TutorialClick at the end can share its CardShadow
            // and OKButton.
            var card = BattleCardPrefab();
            var manager = Make("BattleTutorialManager", typeof(BattleTutorialManager)).GetComponent<BattleTutorialManager>();
            manager.EnemyCard = Prefab(Pictured("EnemyCard", "enemycard"));
            manager.EnemySprite = new[] { Art("guu"), Art("tyoki"), Art("paa") };
            manager.ResultSprite = new[] { Art("win"), Art("tie"), Art("lose") };
            manager.NowLoading = nowLoading;
            manager.nextscene = "StorySystem";
            manager.CardSprite = Arts("card", 6);
            manager.Card = card;
            manager.Skill = SkillPrefab();
            manager.SkillShadow = Prefab(Pictured("SkillShadow", "skillshadow"));
            // Unlike the message in SkillPrefab, this one has no OK or Cancel children.
            manager.SkillMessage = Prefab(Pictured("TutorialSkillMessage", "skillmessage"));
            manager.SkillMessageSprite = Art("skillmessage1");
            manager.CutinObj = CutInPrefab();
            // Result stays a scene object at z = -9.2, a little nearer the camera than the message
            // at -9.1.
            manager.ResultObj = Pictured("Result", "win").At(0, 1.1f, -9.2f);
            var message = Pictured("TutorialMessage", "tutorialmessage0", typeof(BoxCollider), typeof(BattleTutorialMessage)).At(0, 0.6f, -9.1f);
            // tutorialmessage0 to tutorialmessage7, with index 0 matching the starting art.
            message.GetComponent<BattleTutorialMessage>().MessageSprite = Arts("tutorialmessage", 8, 0);
            message.GetComponent<BattleTutorialMessage>().TutorialBoss = Prefab(Pictured("TutorialBoss", "tutorialboss"));
            var click = Pictured("TutorialClick", "tutorialframe", typeof(BoxCollider), typeof(TutorialClick)).GetComponent<TutorialClick>();
            click.CardShadow = card.GetComponent<BattleCardClick>().CardShadow;
            click.OKButton = card.GetComponent<BattleCardClick>().OKButton;
        }
    }
}
