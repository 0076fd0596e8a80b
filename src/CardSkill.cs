/*
 * Drives one card's skill icon in battle according to BattleManager.GameState. SetCardSkill and
 * SetDeckNum prepare it: the card number picks the skill, the icon and the cut-in sprites, and
 * DeckNum makes the spawned object names unique. A click during card select calls
 * ShowSkillMessage, which switches to skill select, spawns the message and passes SkillNum and
 * DeckNum to OKClick and CancelClick through their static fields. OKClick then calls
 * SetSkillSelected(true), and the next card-select Update spawns a one-second cut-in, calls
 * UseSkill and marks the skill used, so later clicks are ignored and a shadow covers the icon.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CardSkill : MonoBehaviour {

    /// <summary>
    /// These values must match the BattleManager.GameState numbers.
    /// </summary>
    private const int BattleCardSelect = 4;
    private const int BattleFinalSelect = 5;
    private const int BattleResult = 6;
    private const int BattleEnd = 7;
    private const int BattleSkillSelect = 8;

    /// <summary>
    /// Skill ids double as indexes into SkillSprite and SkillMessageSprite, so both arrays hold
    /// seven entries, ids 0 to 6.
    /// </summary>
    private const int None = 0;
    private const int Erase = 1;
    private const int Fix = 2;
    private const int Again = 3;
    private const int DontUse = 4;
    private const int Change = 5;
    private const int Reset = 6;

    /// <summary>
    /// Counts down every frame in every state. A value below zero means no cut-in is being timed,
    /// so the removal checks run each frame and do nothing while no CutIn object exists.
    /// </summary>
    private float timer;
    /// <summary>
    /// Set while a cut-in is on screen, so a second selection within the same second calls UseSkill
    /// without spawning another cut-in.
    /// </summary>
    private bool setTimer;
    Vector3 defaultPos;

    /// <summary>
    /// Loaded by GetResource and left unassigned when only SetCardSkillErase has been called.
    /// </summary>
    Sprite CutinImgSprite;
    Sprite CutinBgSprite;

    public GameObject CutinObj;

    /// <summary>
    /// Once this is true, OnMouseDown ignores clicks and the next card-select frame places the
    /// shadow. Nothing in this class sets it back to false.
    /// </summary>
    public bool isSkillUsed = false;

    bool isShadow = false;
    public GameObject SkillShadow;

    /// <summary>
    /// Stops ShowSkillMessage from spawning a second message. OKClick clears it through
    /// SetSkillMessage(false).
    /// </summary>
    bool isSkillMessage = false;
    /// <summary>
    /// Raised by OKClick and consumed by the next BattleCardSelect frame of Update, which clears it
    /// before acting.
    /// </summary>
    bool isSkillSelected = false;
    public GameObject SkillMessage;

    int SkillNum;
    /// <summary>
    /// Suffix for the CutIn and SkillShadow objects spawned here, and the key OKClick uses to find
    /// this card's Skill object.
    /// </summary>
    int DeckNum;
    /// <summary>
    /// Indexed by card number minus one, so the 21 entries cover cards 1 to 21. Any other card
    /// number throws an index exception in SetCardSkill.
    /// </summary>
    private string[] CutInCardFileName = new string[]
    {

        "cutin_card01_himawari",
        "cutin_card02_sakura",
        "cutin_card03_scorpion",
        "cutin_card04_canser",
        "cutin_card05_diamond",
        "cutin_card06_emerald",
        "cutin_card07_tulip",
        "cutin_card08_ivy",
        "cutin_card09_delphinium",
        "cutin_card10_higanbana",
        "cutin_card11_snake",
        "cutin_card12_aquarius",
        "cutin_card13_sheep",
        "cutin_card14_libra",
        "cutin_card15_tigereye",
        "cutin_card16_sapphire",
        "cutin_card17_aio",
        "cutin_card18_aquamarine",
        "cutin_card19_tartetatin",
        "cutin_card20_gateau",
        "cutin_card21_shortcake",
    };
    /// <summary>
    /// Parallel to CutInCardFileName: the same index gives the background sprite for that card's
    /// cut-in.
    /// </summary>
    private string[] CutInBgFileName = new string[]
    {
        "cutin_bg_green",
        "cutin_bg_green",
        "cutin_bg_blue",
        "cutin_bg_blue",
        "cutin_bg_red",
        "cutin_bg_red",
        "cutin_bg_green",
        "cutin_bg_green",
        "cutin_bg_green",
        "cutin_bg_green",
        "cutin_bg_blue",
        "cutin_bg_blue",
        "cutin_bg_blue",
        "cutin_bg_blue",
        "cutin_bg_red",
        "cutin_bg_red",
        "cutin_bg_red",
        "cutin_bg_red",
        "cutin_bg_red",
        "cutin_bg_blue",
        "cutin_bg_green",
    };

    //スキルスプライト
    public Sprite[] SkillMessageSprite = new Sprite[7];
    public Sprite[] SkillSprite = new Sprite[7];
    /// <summary>
    /// Skill id for each card, indexed by card number minus one. For example, card 3 gives Again
    /// and card 1 gives DontUse. None means the card has no skill.
    /// </summary>
    private int[] CardSkillKind = new int[]
    {
        DontUse,
        DontUse,
        Again,
        Again,
        Reset,
        Reset,
        None,
        None,
        Again,
        DontUse,
        Change,
        None,
        None,
        Reset,
        Fix,
        None,
        Change,
        None,
        None,
        None,
        None,
    };

    // Use this for initialization
    void Start () {
        // If SetDefaultPos already ran, transform.position equals defaultPos, so reading it back
        // here leaves defaultPos unchanged.
        defaultPos = transform.position;
    }

    // Update is called once per frame
    void Update () {
        timer -= Time.deltaTime;

        // Only card select and result do any work. Every other state, including skill select while
        // the message is up, leaves the icon idle apart from the timer.
        switch (BattleManager.GameState)
        {
            //カード選択中
            case BattleCardSelect:
                // Runs once after the skill is used; isShadow keeps it from spawning a shadow
                // every frame.
                if (isSkillUsed && !isShadow)
                {
                    Vector3 pos = defaultPos;
                    pos.z -= 0.01f;
                    GameObject SkillShadowObj = Instantiate(SkillShadow, pos, Quaternion.identity);
                    SkillShadowObj.name = "SkillShadow" + DeckNum;
                    isShadow = true;
                }


                //スキルが選択された
                if (isSkillSelected)
                {
                    isSkillSelected = false;
                    Debug.Log("Skill Cut in:" + DeckNum);
                    if (!setTimer)
                    {
                        Debug.Log("CutIn");
                        // Gives one second of display; the timer check below removes the cut-in
                        // once the countdown passes zero.
                        timer = 1.0f;
                        setTimer = true;
                        GameObject CutInObj = Instantiate(CutinObj, Vector3.zero, Quaternion.identity);
                        CutInObj.name = "CutIn" + DeckNum;

                        // The cut-in prefab must contain Canvas/CutInMask/CutInImage and
                        // Canvas/CutInMask/CutInBg, because Find resolves these paths under the
                        // newly renamed CutIn object.
                        Image CutImg = GameObject.Find("CutIn" + DeckNum + "/" +
                            "Canvas/CutInMask/CutInImage").GetComponent<Image>();
                        CutImg.sprite = CutinImgSprite;
                        CutImg = GameObject.Find("CutIn" + DeckNum + "/" +
                            "Canvas/CutInMask/CutInBg").GetComponent<Image>();
                        CutImg.sprite = CutinBgSprite;
                        BattleManager.CutinPlaying = true;
                        
                    }
                    //スキル実行
                    UseSkill();
                }

                //CutIn削除
                if (timer < 0)
                {
                    setTimer = false;
                    GameObject CutIn = GameObject.Find("CutIn" + DeckNum);

                    // Find returns null when no cut-in exists, so the shared flag is cleared once
                    // per cut-in.
                    if (CutIn != null)
                    {
                        Destroy(CutIn);
                        BattleManager.CutinPlaying = false;
                    }
                }


                break;
            // Removal is repeated here, so a cut-in still being timed when the state moves to
            // result is destroyed after its second.
            case BattleResult:
                //CutIn削除
                if (timer < 0)
                {
                    setTimer = false;
                    GameObject CutIn = GameObject.Find("CutIn" + DeckNum);

                    if (CutIn != null)
                    {
                        Destroy(CutIn);
                        BattleManager.CutinPlaying = false;
                    }
                }
                break;
            default:
                break;
        }
    }

    private void OnMouseDown()
    {
        Debug.Log("CardSkill:" + DeckNum + " :OnMouseDown :Gamestate:"+ BattleManager.GameState);

        //演出中なら入らない
        if (!isSkillUsed)
        {
            switch (BattleManager.GameState)
            {
                //カード選択中
                case BattleCardSelect:
                    //スキルを使用する
                    ShowSkillMessage();
                    break;
                //通常決着演出中（まだ入らない）
                case BattleFinalSelect:

                    break;
            }
        }
    }

    //ゲーム状態セット
    public void SetGameState(int n)
    {
    }

    //カードスキルセット
    public void SetCardSkill(int cardnum)
    {
        // For example, card 15 reads index 14, which is Fix, and shows SkillSprite[2].
        SkillNum = CardSkillKind[cardnum-1];
        this.GetComponent<SpriteRenderer>().sprite = SkillSprite[SkillNum];
        Debug.Log("SkillNum:" + SkillNum);
        // Destroy takes effect at the end of the frame, so GetResource below still runs for a card
        // without a skill.
        if(SkillNum == None)
        {
            Destroy(this.gameObject);
        }
        //キットインリソースセット
        GetResource(cardnum);
    }
    //キットインリソースセット
    private void GetResource(int cardnum)
    {
        // Paths are relative to a Resources folder; Resources.Load returns null when no sprite
        // exists at that path.
        CutinImgSprite = Resources.Load<Sprite>("Image/" + CutInCardFileName[cardnum-1]);
        CutinBgSprite = Resources.Load<Sprite>("Image/" + CutInBgFileName[cardnum-1]);

    }
    //消しスキルセット
    public void SetCardSkillErase()
    {
        // Skips GetResource, so the cut-in sprites keep whatever SetCardSkill loaded earlier.
        SkillNum = Erase;
        this.GetComponent<SpriteRenderer>().sprite = SkillSprite[SkillNum];
    }
    //デフォルトセット
    public void SetDefaultPos(Vector3 v)
    {
        defaultPos.x = v.x;
        defaultPos.y = v.y;
        defaultPos.z = v.z;
        transform.position = defaultPos;
    }
    //スキルメッセージセット
    public void SetSkillMessage(bool t)
    {
        isSkillMessage = t;
    }
    public void SetSkillSelected(bool t)
    {
        isSkillSelected = t;
    }
    public void SetDeckNum(int n)
    {
        DeckNum = n;
    }

    //スキルメッセージ表示
    public void ShowSkillMessage()
    {
        // Further clicks while a message is open do nothing until the flag is cleared through
        // SetSkillMessage.
        if (!isSkillMessage  )
        {
            isSkillMessage = true;
            // Switching to skill select stops further card-select handling until OK sets the state
            // back to BattleCardSelect.
            BattleManager.GameState = BattleSkillSelect;

            //メッセージオブジェクト
            GameObject Message = Instantiate(SkillMessage, new Vector3(0f, 1f, -9.5f), Quaternion.identity);
            Message.GetComponent<SpriteRenderer>().sprite = SkillMessageSprite[ SkillNum];
            //オブジェクトにスキルをセット 
            OKClick.SkillNum = SkillNum;
            // These static fields hold a single pending request, so the most recently opened
            // message decides which card OK and Cancel act on.
            OKClick.DeckNum = DeckNum;
            CancelClick.DeckNum = DeckNum;
        }
    }

    //スキルを使用する
    private void UseSkill()
    {
        Debug.Log("CardSkill:SkillUsed!:" + DeckNum + "Skill:" + SkillNum);
        GameObject BattleManager = GameObject.Find("BattleManager");

        //オブジェクトにスキルをセット 
        if (SkillNum == Erase)
        {
            Debug.Log("Erase");
            BattleManager.GetComponent<BattleManager>().playerSkillErase();
        }
        else if (SkillNum == Fix)
        {
            Debug.Log("Fix");
            BattleManager.GetComponent<BattleManager>().playerSkillFix();
        }
        else if (SkillNum == Again)
        {
            Debug.Log("Again");
            BattleManager.GetComponent<BattleManager>().playerSkillAgain();
        }
        else if (SkillNum == Change)
        {
            Debug.Log("Change");
            BattleManager.GetComponent<BattleManager>().playerSkillChange();
        }
        else if (SkillNum == Reset)
        {
            Debug.Log("Reset");
            BattleManager.GetComponent<BattleManager>().playerSkillReset();
        }
        else if (SkillNum == DontUse)
        {
            Debug.Log("DontUse");
            BattleManager.GetComponent<BattleManager>().playerSkillDontUse();
        }

        // Set even when SkillNum matches no branch. This blocks further clicks and triggers the
        // shadow on the next card-select frame.
        isSkillUsed = true;

    }


}
