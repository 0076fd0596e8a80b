/*
 * Steps through the tutorial's message sprites and hands control back to BattleTutorialManager at
 * set points. When GameState becomes TutorialMessage, Update shows the panel once. Each click
 * hides the panel and advances the index. It then shows the panel again or switches the state to
 * TutorialSkill, TutorialWinSelect or TutorialTieSelect. The panel is shown by moving it 50 units
 * down and spawning the "TutorialBoss" frame, and hidden by moving it back up and destroying that
 * frame, so the two calls must alternate.
 */
using UnityEngine;

public class BattleTutorialMessage : MonoBehaviour {

    public Sprite[] MessageSprite= new Sprite[8];
    private int spritenum;
    private bool isShow;
    private Vector3 posBoss = new Vector3(0.6f, 0.8f, -9.2f);
    public GameObject TutorialBoss;

    // Use this for initialization
    void Start() {
        spritenum = 0;
        isShow = false;
        TutorialMessageHide();
}

    // Update is called once per frame
    void Update() {
        switch (BattleTutorialManager.GameState)
        {
            case BattleTutorialManager.TutorialMessage:

                // isShow is cleared only when the win step starts, so the panel reappears when
                // BattleResult next returns to TutorialMessage.
                if (!isShow) {
                    TutorialMessageShow();
                    isShow = true;
                }
                break;


        }
    }
    //次のメッセージを表示
    void OnMouseDown()
    {
        switch (BattleTutorialManager.GameState)
        {
            case BattleTutorialManager.TutorialMessage:
                TutorialMessageHide();
                spritenum++;
                // For example, going from 5 to 6 sets sprite 6, leaves the panel hidden and moves
                // on to TutorialSkill; index 8 is past the eight sprites, so the sprite is left as
                // it is.
                if (spritenum <= 7)
                {
                    GetComponent<SpriteRenderer>().sprite = MessageSprite[spritenum];
                }

                if (spritenum < 6)
                {
                    TutorialMessageShow();
                }
                else if (spritenum == 6)
                {
                    BattleTutorialManager.GameState = BattleTutorialManager.TutorialSkill;
                }
                else if (spritenum == 7)
                {
                    BattleTutorialManager.GameState = BattleTutorialManager.TutorialWinSelect;
                    isShow = false;
                } else if (spritenum==8) {
                    BattleTutorialManager.GameState = BattleTutorialManager.TutorialTieSelect;
                }
                break;
        }
    }


    /// <summary>
    /// Moves the panel 50 units up and destroys the frame, undoing TutorialMessageShow.
    /// </summary>
    void TutorialMessageHide() {
        GameObject TutorialMessage = GameObject.Find("TutorialMessage");
        Vector3 pos = TutorialMessage.transform.position;
        pos.y += 50;
        TutorialMessage.transform.position = pos;
        //下のフレームを消しておく
        GameObject go = GameObject.Find("TutorialBoss");
        Destroy(go);
    }

    public void TutorialMessageShow()
    {
        GameObject TutorialMessage = GameObject.Find("TutorialMessage");
        Vector3 pos = TutorialMessage.transform.position;
        pos.y -= 50;
        TutorialMessage.transform.position = pos;

        //下のフレームを表示(消す前に表示するために一度消してから作っている)
        GameObject ins = Instantiate(TutorialBoss, posBoss, Quaternion.identity);
        // The frame is named so that TutorialMessageHide can find and destroy it.
        ins.name = "TutorialBoss";

    }

}
