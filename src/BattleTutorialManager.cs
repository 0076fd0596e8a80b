/*
 * Runs a scripted rock-paper-scissors battle tutorial as a frame-driven state machine. Start sets
 * up three enemy cards, each holding the hand that the card in deck slot 0 beats. It then builds
 * the player's card row from PlayerPrefs. Update switches on the static GameState, which
 * BattleTutorialMessage and the click scripts also write; that is how the tutorial advances. The
 * timer and setTimer pair is shared by every timed state and by UseSkill, so each user must arm it
 * once and reset setTimer when it leaves. BattleResult scores a round, and BattleEnd saves
 * progress and starts loading the next scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleTutorialManager : MonoBehaviour {
    /// <summary>
    /// Hand codes. HandResult, EnemySprite and the values in CardHand all use them.
    /// </summary>
    private const int Guu = 0;
    private const int Tyoki = 1;
    private const int Paa = 2;
    /// <summary>
    /// State codes shared with BattleManager, CardManager and the card click scripts; codes from 50
    /// up are the scripted tutorial steps.
    /// </summary>
    public const int BattleCardSelect = 4;
    public const int BattleFinalSelect = 5;
    public const int BattleResult = 6;
    public const int BattleEnd = 7;
    public const int BattleSkillSelect = 8;
    public const int TutorialMessage = 50;
    public const int TutorialSkill = 51;
    public const int TutorialWinSelect = 52;
    public const int TutorialTieSelect = 53;
    public const int TutorialStart = 54;
    public const int TutorialSkillMessage = 55;
    public const int TutorialSkillPlaying = 56;
    public const int TutorialWinFinalSelect = 57;
    public const int TutorialTieFinalSelect = 58;
    public const int TutorialEnd = 59;
    /// <summary>
    /// Round results, also used as indexes into ResultSprite; point adds 1 minus the result, so Win
    /// gives +1, Tie 0 and Lose -1.
    /// </summary>
    private const int Win = 0;
    private const int Tie = 1;
    private const int Lose = 2;
    //じゃんけんの手
    public static int playerHand;
    /// <summary>
    /// A slot index into the enemy arrays and the suffix of the "EnemyCard" object name, not a hand
    /// code.
    /// </summary>
    private int enemyHand;
    //グー：0　チョキ：1　パー：2
    private int point;
	private float timer;
	/// <summary>
	/// True while the current state's one-second countdown is armed; each timed state clears it on
	/// leaving so the next one can rearm.
	/// </summary>
	private bool setTimer = false;
    public GameObject EnemyCard;
    public Sprite[] EnemySprite = new Sprite[3];
    /// <summary>
    /// Five slots, but Start fills only enemyCardMax of them.
    /// </summary>
    GameObject[] enemycard = new GameObject[5];
    private int[] enemyCardHand = new int[5];
    private bool[] enemyCardAlive = new bool[5];
    public static int enemyCardMax = 5;
    public static int enemyCardNum = 5;
    //Win:0 Tie:1 Lose:2
    public Sprite[] ResultSprite = new Sprite[3];
    /// <summary>
    /// Parallel tables indexed by card number minus one; for example card 1 gives CardHand 2 (Paa)
    /// and the sprite "cutin_card01_himawari" on "cutin_bg_green".
    /// </summary>
    private string[] CutInCardFileName = { "cutin_card01_himawari", "cutin_card02_sakura", "cutin_card03_scorpion", "cutin_card04_canser", "cutin_card05_diamond", "cutin_card06_emerald" };
    private string[] CutInBgFileName = { "cutin_bg_green", "cutin_bg_green", "cutin_bg_blue", "cutin_bg_blue", "cutin_bg_red", "cutin_bg_red" };
    private int[] CardHand = { 2, 2, 1, 1, 0, 0 };
    public GameObject ResultObj;
    private bool isSetEnemyCard = false;
    private bool isSetEnemyHand = false;
    public GameObject NowLoading;
    private bool isNowLoading = false;
    public string nextscene = string.Empty;


    //ゲーム状態
    public static int GameState = 99;
    private bool isDeckRead = false;
    private static int decknum = 0;
    /// <summary>
    /// Card number per deck slot, 0 for an empty slot; rare holds the PlayerPrefs value stored
    /// under "card" plus that number.
    /// </summary>
    private int[] deck = new int[5];
    private int[] rare = new int[5];
    private static int maxdecknum = 5;
    public Sprite[] CardSprite = new Sprite[6];
    public GameObject Card;
    public GameObject Skill;
    private Vector3 SkillShadowPos = new Vector3(-0.75f, 0.93f, -0.1f);
    //スキルシャドウフラグ
    private bool isShadow = false;
    public GameObject SkillShadow;
    private bool isSkillMessage = false;
    public GameObject SkillMessage;
    private int SkillNum = 1;

    public Sprite SkillMessageSprite;
    /// <summary>
    /// This class never assigns it, so it stays 0 and the cut-in is named "CutIn0", the name
    /// TutorialSkillPlaying looks for.
    /// </summary>
    private int DeckNum;
    private int CardNum;
    public GameObject CutinObj;
    private int PlayerHandDeckNum;
    private Sprite CutinImgSprite;
    private Sprite CutinBgSprite;
    /// <summary>
    /// Scripted steps enlarge the card the player is meant to pick to zoomscale and shrink it back
    /// to normalscale afterwards.
    /// </summary>
    float normalscale = 0.08f;
    float zoomscale = 0.09f;

    void Start()
    {
        // The state is set before the cards are built, so the first Update already runs the
        // opening wait.
        GameState = TutorialStart;
        BattleManager.GameState = BattleManager.BattleTutorial;
        for (int i = 0; i < 5; i++)
        {
            enemyCardAlive[i] = false;
        }
        // The tutorial plays with three enemy cards.
        enemyCardMax = 3;
        enemyCardNum = enemyCardMax;
        MakeEnemyCard(enemyCardNum);
        SetEnemyCard();
        // decknum is static and keeps its value across scene loads, so it is cleared before
        // ReadDeck counts again.
        decknum = 0;
        if (!isDeckRead)
        {
            ReadDeck();
        }
        ResultObj.SetActive(false);
        SkillNum = 1;
    }

    void Update () {
        // The timer runs down every frame in every state; waiting states set it to 1.0 once and
        // act when it drops below zero.
        timer -= Time.deltaTime;
        Debug.Log("GameState:" + GameState + " Timer:" + timer);
        switch (GameState) {
        //会話シーン
        case BattleTutorialManager.TutorialStart:
            if (!setTimer)
            {
                timer = 1.0f;
                setTimer = true;
            }
            if (timer < 0f)
            {
                GameState = BattleTutorialManager.TutorialMessage;
                setTimer = false;
            }
            break;
        //スキル演出
        case BattleTutorialManager.TutorialSkillPlaying:
            if (timer < 0f)
            {                
                GameState = BattleTutorialManager.TutorialMessage;
                GameObject CutIn = GameObject.Find("CutIn0");
                Object.Destroy(CutIn);
                CutIn = GameObject.Find("TutorialMessage");
                CutIn.GetComponent<BattleTutorialMessage>().TutorialMessageShow();
                setTimer = false;
            }
            break;
        case BattleTutorialManager.TutorialMessage:
            // Runs every frame: it undoes the zoom from TutorialWinFinalSelect, and the two flags
            // make the enemy layout and enemy pick happen once per visit until BattleResult clears
            // them.
            GameObject Card0 = GameObject.Find("Card0");
            Card0.transform.localScale = new Vector3(normalscale, normalscale, normalscale);
            if (!isSetEnemyCard)
            {
                SetEnemyCard();
                isSetEnemyCard = true;
            }
            if (!isSetEnemyHand)
            {
                SetEnemyHand();
                isSetEnemyHand = true;
            }
            break;
        case BattleTutorialManager.TutorialEnd:
            GameObject Card2 = GameObject.Find("Card2");
            Card2.transform.localScale = new Vector3(normalscale, normalscale, normalscale);
            break;
        case BattleTutorialManager.TutorialWinFinalSelect:
            // Each frame keeps Card0 enlarged and presets playerHand to its hand; for example
            // deck[0] = 1 gives CardHand[0] = 2, Paa.
            GameObject Card = GameObject.Find("Card0");
            Card.transform.localScale = new Vector3(zoomscale, zoomscale, zoomscale);
            SetPlayerHand(CardHand[deck[0]-1]);
            // Tells BattleResult which player card to move and later put back.
            PlayerHandDeckNum = 0;
            break;
        case BattleTutorialManager.TutorialTieSelect:
            GameObject WinCard = GameObject.Find("Card0");
            WinCard.transform.localScale = new Vector3(normalscale, normalscale, normalscale);
            break;
        case BattleTutorialManager.TutorialTieFinalSelect:
            GameObject TieCard = GameObject.Find("Card2");
            TieCard.transform.localScale = new Vector3(zoomscale, zoomscale, zoomscale);
            SetPlayerHand(CardHand[deck[2] - 1]);
            PlayerHandDeckNum = 2;
            break;
        case BattleTutorialManager.BattleCardSelect:
            if (!isSetEnemyHand)
            {
                SetEnemyHand();
                isSetEnemyHand = true;
            }
            if (enemyCardNum <= 0)
            {
                Debug.Log("BattleEnd");
                int res;
                // A positive total wins; zero or below shows Lose, since the final result has no
                // tie.
                if (point > 0)
                {
                    res = Win;
                }
                else
                {
                    res = Lose;
                }
                ResultObj.GetComponent<SpriteRenderer>().sprite = ResultSprite[res];
                ResultObj.SetActive(true);
                GameState = BattleTutorialManager.BattleEnd;
                // Also pushes the state to BattleManager and to every card and skill object.
                CardManager.SetGameState(BattleTutorialManager.BattleEnd);
            }
            break;
        case BattleTutorialManager.BattleResult:
            //最初にタイマーを設定
            if (!setTimer)
            {
                timer = 1.0f;
                setTimer = true;
                // First frame only: both played cards move to the centre, the round is scored and
                // the enemy count drops.
                MoveEnemyCard();
                MovePlayerCard(PlayerHandDeckNum);
                // For example a player Guu (0) against an enemy Tyoki (1) gives Win (0), so point
                // rises by 1.
                int res = HandResult(playerHand, enemyCardHand[enemyHand]);
                point += (1-res);
                enemyCardNum--;
                ResultObj.GetComponent<SpriteRenderer>().sprite = ResultSprite[res];
                ResultObj.SetActive(true);
                // Cleared so the next visit to TutorialMessage or BattleCardSelect picks a new
                // enemy card.
                isSetEnemyHand = false;

            }
            //タイマーが0になったら結果により処理を分ける
            if (timer < 0f)
            {
                Debug.Log("point:" + point);
                ResultObj.SetActive(false);
                // Computed again because the first-frame result lived only inside that block.
                int res = HandResult(playerHand, enemyCardHand[enemyHand]);
                //フラグを戻す
                enemyCardAlive[enemyHand] = false;
                //相手のカードを結果にチェンジ
                GameObject EnemyCard = GameObject.Find("EnemyCard" + enemyHand);
                // The played enemy card stays on the table but now shows the round result instead
                // of its hand.
                EnemyCard.GetComponent<SpriteRenderer>().sprite = ResultSprite[res];

                if (res==BattleTutorialManager.Win) {
                    Debug.Log("Win");
                } else if (res==BattleTutorialManager.Tie) {
                    Debug.Log("Tie");
                }
                else {
                    Debug.Log("Lose");
                }
                // Cleared so the next visit to TutorialMessage lays the enemy row out again,
                // returning the moved card.
                isSetEnemyCard = false;
                ResetPlayerCard(PlayerHandDeckNum);
                setTimer = false;    
                // After the last enemy card the overall result is shown; otherwise the tutorial
                // returns to its messages for the next step.
                if (enemyCardNum <= 0)
                {
                    Debug.Log("BattleEnd");
                    int result;
                    if (point > 0)
                    {
                        result = Win;
                    }
                    else
                    {
                        result = Lose;
                    }
                    ResultObj.GetComponent<SpriteRenderer>().sprite = ResultSprite[result];
                    ResultObj.SetActive(true);
                    SetEnemyCard();
                    GameState = BattleTutorialManager.BattleEnd;
                }
                else
                {
                    GameState = BattleTutorialManager.TutorialMessage; 
                }
            }
            break;
        case BattleTutorialManager.BattleEnd:
            /////////結果画面
            if (!setTimer)
            {
                timer = 1.0f;
                setTimer = true;
            }
            if (timer < 0f)
            {
                setTimer = false;
                SelectNextScene();
            }
            break;
        }
	}

    /// <summary>
    /// Sets only this class's state; CardManager.SetGameState is the one that also updates the card
    /// objects.
    /// </summary>
    public static void SetGameState(int g) {
        GameState = g;
        Debug.Log("BattleManager:SetGameState:"+g);
    }
    public static void SetPlayerHand(int h) {
        playerHand = h;
    }
    /// <summary>
    /// Collects the indexes of alive slots, then picks one at random; the integer Random.Range
    /// excludes its upper bound, so rnd falls in 0 to num-1.
    /// </summary>
    private void SetEnemyHand() {
        int[] SearchHand = new int[5];
        int num=0;
        for (int i = 0; i < 5; i++)
        {
            if (enemyCardAlive[i] == true)
            {
                SearchHand[num] = i;
                num++;
                Debug.Log("enemyCardAlive:"+i);
            }
        }
        int rnd = Random.Range(0, num);
        enemyHand = SearchHand[rnd];
        Debug.Log("enemyHand:"+enemyHand);
    }
    //0-Win,1-Tie,2-Lose
    private int HandResult(int p,int e) {
        if (p == e)
        {
            return BattleTutorialManager.Tie;
        }
        else if (((p == Guu) && (e == Tyoki))||((p == Tyoki) && (e == Paa))||((p == Paa) && (e == Guu))) {
            
            return BattleTutorialManager.Win;
        }
        else
        {
            return BattleTutorialManager.Lose;
        }
    }
    //相手のカードを生成する
    void MakeEnemyCard(int num)
    {
        // Every enemy card gets the hand beaten by the slot 0 card's hand; for example deck0 = 1
        // gives h = Paa, so the enemy holds Guu.
        int deck = PlayerPrefs.GetInt("deck0", 0);
        int h = CardHand[deck - 1];
        int hand=0;
        Debug.Log("deck0:"+deck+" hand:"+h);
        if (h == Guu)
        {
            hand = Tyoki;
        }
        else if (h == Tyoki)
        {
            hand = Paa;
        }
        else {
            hand = Guu;
        }

        for (int i = 0; i < num; i++) {
            enemyCardHand[i] = hand;
            enemyCardAlive[i] = true;
            // Cards are spaced 0.22 apart leftwards from x = 0.8 and named by slot so later code
            // can find them by name.
            enemycard[i] = Instantiate(EnemyCard, new Vector3(0.8f - 0.22f * i, 1.4f, 0), Quaternion.identity);
            enemycard[i].GetComponent<SpriteRenderer>().sprite = EnemySprite[enemyCardHand[i]];
            enemycard[i].name = "EnemyCard" + i;
        }

    }
    //相手のカードを配置する
    void SetEnemyCard() {
        Debug.Log("SetEnemyCard:enemyCardMax:" + enemyCardMax+" Num:"+enemyCardNum);
        {
            // Loops up to enemyCardMax rather than over alive cards, so played cards that still
            // exist also return to the row at the small 0.06 scale.
            for (int i = 0; i < enemyCardMax; i++)
            {
                if (enemycard[i] != null)
                {
                    Vector3 temp = enemycard[i].transform.position;
                    temp.x = 0.8f - 0.22f * i;
                    temp.y = 1.4f;
                    enemycard[i].transform.position = temp;
                    enemycard[i].transform.localScale = new Vector3(0.06f, 0.06f, 0.06f);
                }
            }
        }
    }
    void MoveEnemyCard() {
            // Puts the chosen enemy card at x = 0.2, facing the player card that MovePlayerCard
            // puts at x = -0.2.
            GameObject Card = GameObject.Find("EnemyCard" + enemyHand);
            Vector3 pos = Card.transform.position;
            pos.x = 0.2f;
            pos.y = 1.1f;
            Card.transform.position = pos;
            Card.transform.localScale = new Vector3(0.08f, 0.08f, 0.08f);
    }
    void DestroyEnemyCard() {
            GameObject EnemyCardObj = GameObject.Find("EnemyCard" + enemyHand);
            enemyCardAlive[enemyHand] = false;
            Destroy(EnemyCardObj);
    }

    /// <summary>
    /// Stores mainstory 2 and saves it before any scene change starts.
    /// </summary>
    private void SelectNextScene()
    {
        //プレイヤーの勝利フラグを持たせる
        PlayerPrefs.SetInt("mainstory",2);
        PlayerPrefs.Save();

        if (!isNowLoading)
        {
            GameObject ins = Instantiate(NowLoading, new Vector3(0, 1, -9.5f), Quaternion.identity);
            // The loader object receives the target scene name from this inspector field.
            ins.GetComponent<NowLoading>().nextscene = nextscene;
            isNowLoading = true;
        }
    }

    //敵カードを消す
    public void playerSkillErase() {
        Debug.Log("playerSkillErase:enemyhand:" + enemyHand);
        GameObject EnemyCardObj = GameObject.Find("EnemyCard" + enemyHand);
        Destroy(EnemyCardObj);
        enemyCardAlive[enemyHand] = false;
        enemyCardNum--;
        SetEnemyHand();
    }

    /// <summary>
    /// For each filled slot it spawns "Card"+i in the row at x = -0.75 + 0.3i and, when rare is
    /// above 3, a "Skill"+i object above it. A value above 4 also enables erasing.
    /// </summary>
    private void  ReadDeck() {
        Debug.Log("ReadDeck");
        for (int i=0;i<maxdecknum;i++) {
            deck[i] = PlayerPrefs.GetInt("deck" + i, 0);
            Debug.Log("deck" + i +"card no."+deck[i]);
            rare[i] = PlayerPrefs.GetInt("card" + deck[i], 0);
            //デッキ使用中
            if (deck[i] > 0)
            {
                GameObject Card;
                Card = Instantiate(this.Card, new Vector3(-0.75f+0.3f*i, 0.66f, 0), Quaternion.identity);
                Card.transform.localScale = new Vector3(0.08f, 0.08f, 0.08f);
                Card.GetComponent<SpriteRenderer>().sprite = CardSprite[deck[i] - 1];
                Card.GetComponent<BattleCardClick>().SetCardNum(deck[i]);
                // Player cards start in the card-select state.
                Card.GetComponent<BattleCardClick>().SetGameState(BattleTutorialManager.BattleCardSelect);
                Card.name = "Card" + i;
                Card.GetComponent<BattleCardClick>().SetisCardAlive(true);
                if (rare[i] > 3)
                {
                    Card = Instantiate(Skill, new Vector3(-0.75f + 0.3f * i, 0.93f, 0), Quaternion.identity);
                    Card.GetComponent<CardSkill>().SetCardSkill(deck[i]);
                    Card.GetComponent<CardSkill>().SetDeckNum(i);
                    Card.name = "Skill" + i;
                    if (rare[i] > 4)
                    {
                        Card.GetComponent<CardSkill>().SetCardSkillErase();
                    }
                }
                decknum++;
            }
        }
        // Cut-in images are loaded once, for the card in slot 0.
        CardNum = deck[0];
        GetResource(CardNum);
        isDeckRead = true;
    }

    //スキル説明ウィンドウ生成
    public void ShowSkillMessage() {
        // Opens the skill window only once, and passes SkillNum and DeckNum to its OK and Cancel
        // buttons through static fields.
        if (!isSkillMessage)
        {
            isSkillMessage = true;
            GameObject ins = Instantiate(SkillMessage, new Vector3(0, 1, -9), Quaternion.identity);
            ins.GetComponent<SpriteRenderer>().sprite = SkillMessageSprite;
            OKClick.SkillNum = SkillNum;
            OKClick.DeckNum = DeckNum;
            CancelClick.DeckNum = DeckNum;
        }
    }
    //プレイヤーの攻撃
    //相手のカードを消す
    public void UseSkill()
    {
        // Skips the whole call while any countdown is armed; otherwise it arms the timer that
        // TutorialSkillPlaying waits on.
        if (!setTimer)
        {
            Debug.Log("CutIn");
            timer = 1.0f;
            setTimer = true;
            GameObject ins = Instantiate(CutinObj, Vector3.zero, Quaternion.identity);
            ins.name = "CutIn" + DeckNum;

            // The cut-in's image and background are found by their child path under the instance
            // just named.
            Image img = GameObject.Find("CutIn" + DeckNum + "/Canvas/CutInMask/CutInImage").GetComponent<Image>();
            img.sprite = CutinImgSprite;
            img = GameObject.Find("CutIn" + DeckNum + "/Canvas/CutInMask/CutInBg").GetComponent<Image>();
            img.sprite = CutinBgSprite;
            GameState = BattleTutorialManager.TutorialSkillPlaying;
            // The state switches first, then the current enemy card is erased, which also picks
            // the next enemy.
            playerSkillErase();
            if (!isShadow)
            {
                ins = Instantiate(SkillShadow, SkillShadowPos, Quaternion.identity);
                isShadow = true;
            }
        }
    }

    void GetResource(int cardnum) {
        // Card numbers start at 1; for example card 3 loads "Image/cutin_card03_scorpion" and
        // "Image/cutin_bg_blue".
        CutinImgSprite = Resources.Load<Sprite>("Image/"+CutInCardFileName[cardnum - 1]);
        CutinBgSprite = Resources.Load<Sprite>("Image/" + CutInBgFileName[cardnum - 1]);

    }
    void ResetPlayerCard(int n) {
        GameObject Card = GameObject.Find("Card"+n);
        Card.GetComponent<BattleCardClick>().SetisCardSelected(false);
        // Back to the row position used in ReadDeck, but at z = -9.
        Card.transform.position = new Vector3(-0.75f + 0.3f * n, 0.66f, -9);
        Card.transform.localScale = new Vector3(normalscale, normalscale, normalscale);
    }


    /// <summary>
    /// Moves the played card to x = -0.2, left of the enemy card, without zooming it.
    /// </summary>
    void MovePlayerCard(int n) {
        GameObject Card = GameObject.Find("Card" + n);
        Vector3 pos = Card.transform.position;
        pos.x = -0.2f;
        pos.y = 1.1f;
        Card.transform.position = pos;
        Card.transform.localScale = new Vector3(normalscale, normalscale, normalscale);
    }
}
