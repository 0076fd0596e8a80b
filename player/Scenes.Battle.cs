// Stands in for the Unity scene files of the card battle.
using System.Linq;
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// The Result object stays a live scene object rather than a prefab and is handed to
        /// ResultObj at the end. It starts on the win art, and ResultSprite below holds the same
        /// three pictures as win, tie and lose.
        /// </summary>
        static void Battle()
        {
            MainCamera(typeof(CardCameraController));
            Make("9ground");
            var result = Pictured("Result", "win");
            var cards = Make("CardManager", typeof(CardManager)).GetComponent<CardManager>();
            cards.Card = BattleCardPrefab();
            cards.Skill = SkillPrefab();
            // Arts numbers from 1 by default, so this makes card1 to card21.
            cards.CardSprite = Arts("card", 21);
            var battle = Make("BattleManager", typeof(AudioSource), typeof(BattleManager)).GetComponent<BattleManager>();
            battle.EnemyCard = Prefab(Pictured("EnemyCard", "enemycard"));
            // Six enemy pictures: the three hand signs first, then three leaders.
            battle.EnemySprite = new[] { "guu", "tyoki", "paa", "leader4", "leader8", "leader11" }.Select(Art).ToArray();
            battle.NowLoading = NowLoadingPrefab();
            battle.skybox = Skybox("skybox");
            battle.starskybox = Skybox("starskybox");
            // battle1 to battle4, in that order.
            battle.BGMFile = Enumerable.Range(1, 4).Select(i => Sound("battle" + i)).ToArray();
            var back = Pictured("BattleEndBack", "battleendback");
            // The click target is attached under back before back goes to Prefab, so it is part of
            // the hierarchy Prefab receives. A separate BattleEndClick prefab is also made on its
            // own two lines below.
            Make("BattleEndClick", back, typeof(BattleEndClick), typeof(BoxCollider)).At(0, -0.3f, -0.1f);
            battle.BattleEndBackobj = Prefab(back);
            battle.BattleEndClickObj = Prefab(Pictured("BattleEndClick", "battleendclick", typeof(BattleEndClick), typeof(BoxCollider)));
            battle.ContinueObj = Prefab(Pictured("Continue", "continue", typeof(ContinueClick), typeof(BoxCollider)));
            battle.NewStoryObj = Prefab(Pictured("NewStory", "newstory"));
            battle.ResultStoryGetObj = Prefab(Pictured("ResultStoryGet", "storyget"));
            battle.NewCardObj = Prefab(Pictured("NewCard", "newcard"));
            battle.ResultCardGetObj = Prefab(Pictured("ResultCardGet", "cardget"));
            battle.ShowSignsForSkill = Prefab(Pictured("ShowSignsForSkill", "showsigns"));
            battle.Change = Prefab(Pictured("Change", "change"));
            battle.BigX = Prefab(Pictured("BigX", "bigx"));
            battle.ResultObj = result;
            battle.ResultSprite = new[] { "win", "tie", "lose" }.Select(Art).ToArray();
        }
    }
}
