/*
 * Runs a rock-paper-scissors card battle scene. Start reads the story progress from PlayerPrefs,
 * then deals the enemy cards, picks the background and starts the music. Update drives a state
 * machine on the static GameState, which other scripts change through SetGameState and
 * SetPlayerHand. A battle moves from BattleCardSelect to BattleResult, which is set from outside,
 * and back to BattleCardSelect until enemyCardNum reaches zero, then to BattleEnd, where rewards
 * are written to PlayerPrefs, and finally to BattleGoToNextScene. The public skill methods change
 * enemy cards or the pending hand and set flags, so that the result step removes their markers.
 * Most scene objects are looked up by name ("EnemyCard"+i, "BigX"+i, "Change"+i), so the names
 * given at Instantiate must match those lookups.
 */
using System;
using UnityEngine;

public class BattleManager : MonoBehaviour {


    /// <summary>
    /// Set in Start, either from the deck size (at least 3) in a sub-story or from storyEnemyNum in
    /// the main story. Used as the loop bound for laying out and destroying enemy cards.
    /// </summary>
    public static int enemyCardMax = 5;			// 敵のカードの最大枚数
    public static int enemyCardNum = 5;			// 敵のカードの枚数
    /// <summary>
    /// Slot i holds the object named "EnemyCard"+i. The code has room for at most 5 slots.
    /// </summary>
    private GameObject[] enemycard = new GameObject[5];		// 敵のカード
    public Sprite[] EnemySprite = new Sprite[6];		// 敵のカード絵柄

    /// <summary>
    /// Indexed by substorynum-1. When a sub-story battle is won, the value is stored under
    /// "card"+substorynum.
    /// </summary>
    private int[] SubCardRare = {4, 4, 4, 4, 4, 4, 3, 3, 4, 4, 4, 3, 3, 4, 4, 3, 4, 3};

    /// <summary>
    /// Hand per slot: 0 Guu, 1 Tyoki, 2 Paa, the same values that HandResult compares.
    /// </summary>
    private int[] enemyCardHand = new int[5];			// 敵のカードの絵柄
    private bool[] enemyCardAlive = new bool[5];		// 敵のカードが残ってるかどうか
    private int storynum;				// ゲームで進んだストーリーの数

    /// <summary>
    /// Indexed by storynum, with 16 entries, so main-story numbers run from 0 to 15.
    /// </summary>
    private int[] storyEnemyNum =   {3, 3, 3, 2, 3, 3, 3, 3, 
				     4, 4, 4, 5, 5, 5, 5, 5};
    // 敵の枚数
    private int[] CardHand = {2,2, 1,1, 0,0,
			      2,2,2,2, 1,1, 1,1, 0,0, 0,0, 0,1,2};
    // 0:guu 1:tyoki 2:paa
    private bool isSetEnemyCard;
    /// <summary>
    /// Cleared after every scored round, so that SetEnemyHand runs exactly once per round.
    /// </summary>
    private bool isSetEnemyHand;	// 敵のカードを出し終わってるかどうか
    /// <summary>
    /// A slot index, not a hand value. The hand itself is enemyCardHand[enemyHand].
    /// </summary>
    private int enemyHand;		// 敵がこれから出すカード

    /// <summary>
    /// Net score, not a win count: each round adds 1-result, so +1 for a win, 0 for a tie and -1
    /// for a loss. Its sign decides the battle's outcome.
    /// </summary>
    private int point;			// 戦って勝った回数
    /// <summary>
    /// Card number drawn by DropSubStory, or 0 when nothing dropped. SelectNextScene stores it as
    /// "substory".
    /// </summary>
    private int GetCardNum;		// 手に入れたサブストーリーのナンバー

    public GameObject NowLoading;	// ナウローディング
    private bool isNowLoading;		// ナウローディング中かどうか
    private int substorynum;		// サブストーリーの数

    private bool isStoryDrop;		// 戦利品を入手したかどうか
    private bool isSaveStoryNum;	// ストーリーナンバーを保存したかどうか
    private bool isCardDrop;		// 戦利品を表示したかどうか
    private bool isCardGet;		// カードを入手したかどうか

    public Material skybox;		// バトル背景
    public Material starskybox;
    private GameObject BackGround;	// 背景用オブジェクト
    private int CardGetNumber;		// 入手したカード番号
    /// <summary>
    /// Values index pos through ChangeBGforBattle. Main-story entries stay within 0..5.
    /// </summary>
    private int[] storyBg = {0, 0, 0, 0, 0, 
			     5, 4, 
			     0, 1, 1, 
			     0, 5, 0, 
			     3, 2, 2};
    /// <summary>
    /// Indexed by substorynum-1. The value 6 also switches ChangeBGforBattle to the star skybox.
    /// </summary>
    private int[] substoryBg = {0, 0, 0, 0, 0, 
				0, 
				7, 7, 7, 7, 
				6, 6, 6, 6, 
				8, 8, 8, 8};
    /// <summary>
    /// Local positions for the "9ground" object, chosen by the index passed to ChangeBGforBattle.
    /// </summary>
    private Vector3[] pos = {new Vector3(-130, -5, -422), // 病院内思考プール
			     new Vector3(-292, -2, -460), // ポスター噴水
			     new Vector3(-440, -5, -422), // 日常超思考区内
			     new Vector3(-85, -5, -210), //風紀室プール
			     new Vector3(-450, -20, -216), //幸運階段
			     new Vector3(-120, -5, -1), // 風紀室
			     new Vector3(-90, -5, -1), // 虚無幸運灯台
			     new Vector3(-459, -5, -70), // 日常超限界撤退区
			     new Vector3(-288, -5, -216) // 天使の通り道
    };

    public AudioClip[] BGMFile = new AudioClip[4];
    private AudioSource audiosource;
    /// <summary>
    /// Indexed by storynum. Each value selects one of the four BGMFile clips.
    /// </summary>
    private int[] storyBGM = {0,0,0,0,1, // stage0~4
			      0,0,0, //8
			      1,0,0,2, //12
			      0,1,3,0}; //16
    /// <summary>
    /// Makes the end-of-battle panels get instantiated only once, even though the BattleEnd block
    /// reruns every second.
    /// </summary>
    private bool isBattleEndShow;
    public GameObject BattleEndBackobj;
    private Vector3 BattleEndBackPos = new Vector3(0,1,-8);
    private Vector3 BattleEndBackScale = new Vector3(2,1,2);
    public GameObject BattleEndClickObj;
    private Vector3 BattleEndClickPos = new Vector3(0,1,-9);
    public GameObject ContinueObj;
    private Vector3 ContinuePos = new Vector3(0,0.7f,-9);
    private Vector3 ContinueScale = new Vector3(0.1f,0.1f,0.1f);

    public GameObject NewStoryObj;
    private Vector3 NewStoryPos = new Vector3(-0.3f,0.5f,-9);
    private Vector3 NewStoryScale = new Vector3(0.1f,0.1f,0.1f);
    public GameObject ResultStoryGetObj;
    private Vector3 ResultStoryGetPos = new Vector3(-0.3f,0.7f,-9);
    private Vector3 ResultStoryGetScale = new Vector3(0.05f,0.05f,0.05f);
    public GameObject NewCardObj;
    private Vector3 NewCardPos = new Vector3(0.3f,0.5f,-9);
    private Vector3 NewCardScale = new Vector3(0.1f,0.1f,0.1f);
    public GameObject ResultCardGetObj;
    private Vector3 ResultCardGetPos = new Vector3(0.3f,0.7f,-9);
    private Vector3 ResultCardGetScale = new Vector3(0.05f,0.05f,0.05f);

    public static int playerHand;
    private const int Guu = 0;
    private const int Tyoki = 1;
    private const int Paa = 2;

    /// <summary>
    /// Decremented every frame in every state. Result and end phases set it to 1.0, which gives a
    /// one-second pause before they continue.
    /// </summary>
    private float timer;
    private bool setTimer;
    private const int Win = 0;
    private const int Tie = 1;
    private const int Lose = 2;

    public static bool CutinPlaying;
    public GameObject EnemyCard;
    
    /// <summary>
    /// 99 matches no case, so Update does nothing until Start sets BattleCardSelect.
    /// </summary>
    public static int GameState = 99;

    /// <summary>
    /// These values are also passed to CardManager.SetGameState, so both scripts share the same
    /// numbering.
    /// </summary>
    public const int BattleCardSelect = 4;
    public const int BattleFinalSelect = 5;
    public const int BattleResult = 6;
    public const int BattleEnd = 7;
    public const int BattleSkillSelect = 8;
    public const int BattleGoToNextScene = 9;
    public const int BattleTutorial = 10;

    //スキル 占い返し
    private bool isSkillFix;	// スキル「手の内を晒す」発動の有無
    /// <summary>
    /// A marker for slot i sits at x = 0.8 + ShowSignsGapX*i. For example, slot 2 gives 0.8 - 0.44
    /// = 0.36, which lines up with SetEnemyCard's spacing of 0.22.
    /// </summary>
    private Vector3 ShowSignsDefaultPos = new Vector3(0.8f,1.23f,0);
    public GameObject ShowSignsForSkill;
    private float ShowSignsGapX = -0.22f;
    //スキル 相殺
    private bool isSkillChange;	// スキル「相殺」発動の有無
    public GameObject Change;

    // スキル バツ
    private bool isSkillBigX;	// スキル「ノーなんとか」発動の有無
    private Vector3 BigXDefaultPos = new Vector3(0.8f,1.4f,-9);
    public GameObject BigX;
    // スキル リセット
    private bool isSkillReset;	// スキル「リセット」発動の有無
    public GameObject ResultObj;	// バトルの勝ち負け表示
    public Sprite[] ResultSprite = new Sprite[3];

    /// <summary>
    /// Handed to the NowLoading object, which is spawned once the battle is over.
    /// </summary>
    public string nextscene = "";


    // Use this for initialization
    void Start () {
	audiosource = GetComponent<AudioSource>();
	storynum = PlayerPrefs.GetInt("mainstory", 0);

	substorynum = PlayerPrefs.GetInt("substory", 0);
	// A positive "substory" value means this is a sub-story battle. The deck size is clamped
	// upward, so a 2-card deck still faces 3 enemy cards.
	if(substorynum > 0){
	    enemyCardMax = CardManager.ReturnDeckNum();
	    if(enemyCardMax < 3){
		enemyCardMax = 3;
	    }
	    ChangeBGforBattle(substoryBg[substorynum-1]);
	    audiosource.clip = BGMFile[0];
	}
	else{
	    // Main-story battle: the card count, background and music all come from tables indexed by
	    // storynum.
	    enemyCardMax = storyEnemyNum[storynum];
	    ChangeBGforBattle(storyBg[storynum]);
	    audiosource.clip = BGMFile[storyBGM[storynum]];
	}
	audiosource.Play();

	GameState = BattleCardSelect; // カード決める
	// All slots are cleared first, so only the slots that MakeEnemyCard deals are marked alive.
	for (int i = 0; i < 5; i++) {
	    enemyCardAlive[i] = false;
	}
	enemyCardNum = enemyCardMax;
	
	MakeEnemyCard(enemyCardNum);
	ResultObj.SetActive(false);
    }

    /// <summary>
    /// Restarts the battle for the Reset skill. It destroys every battle object it can find by
    /// name, deals fresh enemy cards, rereads the player's deck and zeroes the score.
    /// </summary>
    public void GameReset(){
	Debug.Log("GameReset");
	ResultObj.SetActive(false);
	isBattleEndShow=false;
	GameObject battleendback = GameObject.Find("BattleEndBack");
	if(battleendback != null){
	    Destroy(battleendback);
	}
	battleendback = GameObject.Find("BattleEndClick");
	if(battleendback != null){
	    Destroy(battleendback);
	}
	battleendback = GameObject.Find("Continue");
	if(battleendback != null){
	    Destroy(battleendback);
	}
	// Enemy cards are named "EnemyCard"+i, so the loop bound has to cover every slot that was
	// dealt.
	for (int i = 0; i < enemyCardMax; i++) {
	    GameObject enemychar = GameObject.Find("EnemyCard" + i);
	    if(enemychar != null){
		Destroy(enemychar);
	    }
	}
	enemyCardNum = enemyCardMax;
	MakeEnemyCard(enemyCardNum);
	isSetEnemyCard = false;
	isSetEnemyHand = false;

	GameObject eCsign  = GameObject.Find("ShowSignsForSkill");
	if(eCsign != null){
	    Destroy(eCsign);
	    // isSkillFix is cleared only when the marker object is still found.
	    isSkillFix = false;
	}

	for (int i = 0; i < 5; i++) {
	    GameObject chCsign = GameObject.Find("Change" + i);
	    if(chCsign != null){
		Destroy(chCsign);
	    }
	}
	isSkillChange = false;

	for (int i = 0; i < 5; i++) {
	    GameObject BigXsign  = GameObject.Find("BigX" + i);
	    if(BigXsign != null){
		Destroy(BigXsign);
	    }
	}
	isSkillBigX = false;

	isSkillReset = false;
	for (int i = 0; i < 5; i++) {
	    GameObject card = GameObject.Find("Card" + i);
	    if(card != null){
		Destroy(card);
	    }
	    GameObject skill = GameObject.Find("Skill" + i);
	    if(skill != null){
		Destroy(skill);
	    }
	    GameObject ok = GameObject.Find("OK" + i);
	    if(ok != null){
		Destroy(ok);
	    }
	    GameObject cardShadow = GameObject.Find("CardShadow" + i);
	    if(cardShadow != null){
		Destroy(cardShadow);
	    }
	    GameObject skillShadow = GameObject.Find("SkillShadow" + i);
	    if(skillShadow != null){
		Destroy(skillShadow);
	    }
	}

	GameObject cardmanager = GameObject.Find("CardManager");
	// Reloads the player's cards, which were destroyed just above.
	cardmanager.GetComponent<CardManager>().ReadDeck();
	GameState = BattleCardSelect;
	point = 0;
	setTimer=false;
    }

    // Update is called once per frame
    void Update () {

	timer -= Time.deltaTime;
	
	switch(GameState){
	    case BattleCardSelect:
		// At the start of every round, SetEnemyCard lays the row out again and SetEnemyHand
		// secretly picks which enemy slot plays next.
		if(!isSetEnemyCard){
		    SetEnemyCard();
		    isSetEnemyCard = true;
		}
		if(!isSetEnemyHand){
		    SetEnemyHand();
		    isSetEnemyHand = true;
		}
		// The reset waits until the cut-in finishes, so it never runs during the skill animation.
		if(isSkillReset){ // スキルでリセットのとき
		    if(!CutinPlaying){
			GameReset();
			isSkillReset = false;
		    }
		}

		// When no enemy cards remain, the overall result is taken from the sign of point. For
		// example, point 1 shows Win and point -1 shows Lose.
		if(enemyCardNum <= 0){
		    if(!CutinPlaying){
			Debug.Log("BattleEnd");
			int bresultnum;
			if(point > 0){
			    bresultnum = Win;
			}else if(point == 0){
			    bresultnum = Tie;
			}else{
			    bresultnum = Lose;
			}
			ResultObj.GetComponent<SpriteRenderer>().sprite = ResultSprite[bresultnum];
			ResultObj.SetActive(true); // バトル結果表示
			GameState = BattleEnd;
			CardManager.SetGameState(BattleEnd);
		    }
		}
		break;
	    case BattleResult:
		// First frame of the result phase: the chosen card is pulled forward and the round is
		// scored once, guarded by setTimer. For example, player Guu (0) against enemy Tyoki (1)
		// gives Win (0), so point rises by 1. Against Paa the result is Lose (2) and point drops
		// by 1.
		if(!setTimer){
		    timer = 1.0f;
		    setTimer = true;
		    MoveEnemyCard();
		    int result = HandResult(playerHand, enemyCardHand[enemyHand]);
		    point+=1-result;
		    enemyCardNum--;
		    ResultObj.GetComponent<SpriteRenderer>().sprite = ResultSprite[result];
		    ResultObj.SetActive(true); // バトル結果表示
		    // This makes the next BattleCardSelect pass pick a new enemy slot.
		    isSetEnemyHand = false;

		    // Skill markers last for only one round, so each active one is removed here.
		    if(isSkillFix){ //占い返し 発動してたら消す
			GameObject eCsign  = GameObject.Find("ShowSignsForSkill");
			Destroy(eCsign);
			isSkillFix = false;
		    }

		    if(isSkillChange){ //相殺 発動してたら消す
			for (int i = 0; i < 5; i++) {
			    GameObject chCsign = GameObject.Find("Change" + i);
			    if(chCsign != null){
				Destroy(chCsign);
			    }
			}
			isSkillChange = false;
		    }

		    if(isSkillBigX){ //バツ 発動してたら消す
			for (int i = 0; i < 5; i++) {
			    GameObject BigXsign  = GameObject.Find("BigX" + i);
			    if(BigXsign != null){
				Destroy(BigXsign);
			    }
			}
			isSkillBigX = false;
		    }

		}
		// After one second, the played slot is marked dead and its card stays on the board showing
		// the Win/Tie/Lose sprite. The result is recomputed here because the local variable from
		// the first frame is out of scope.
		if(timer < 0.0f){
		    Debug.Log("point:" + point);  
		    ResultObj.SetActive(false); // バトル結果表示
		    int result = HandResult(playerHand, enemyCardHand[enemyHand]);
		    enemyCardAlive[enemyHand] = false;
		    GameObject enemychar = GameObject.Find("EnemyCard" + enemyHand);
		    enemychar.GetComponent<SpriteRenderer>().sprite = ResultSprite[result];

		    if(result == Win){
			Debug.Log("Win");
		    }else if(result == Tie){
			Debug.Log("Tie");
		    }else{
			Debug.Log("Lose");
		    }
		   
		    // Clearing this lets SetEnemyCard move the played card back into the row on the next
		    // frame.
		    isSetEnemyCard = false;
		    GameState = BattleCardSelect;
		    CardManager.ResetSelectCard(); // カードを選んでない状態に戻す
		    CardManager.SetGameState(BattleCardSelect);
		    setTimer = false;
		}
		break;
	    case BattleEnd:{
		// Because setTimer is cleared once the timer runs out, this block runs again every second
		// while the state stays BattleEnd. The isStoryDrop, isCardGet and isBattleEndShow flags
		// stop rewards and panels from repeating.
		if(!setTimer){
		    timer = 1.0f;
		    setTimer = true;
		}

		if(timer < 0.0f){
		    setTimer = false;
		    int bresultnum;
		    // バトルエンド表示
		    if(point > 0){
			bresultnum = Win;
			// サブストーリー戦利品ドロップ
			if(!isStoryDrop){
			    // The drop chance is point*40 percent. For example, point 1 gives 40%, and point 3
			    // gives 120%, which always drops.
			    if(storynum < 13){ // 13までで全部入手
				GetCardNum = DropSubStory(point*40); // 確率計算
			    }
			    isStoryDrop = true;
			}
			// カード入手判定
			substorynum = PlayerPrefs.GetInt("substory");
			if(substorynum > 0){
			    // カードを入手し、空いてるデッキがあれば入れる
			    if(!isCardGet){
				// A sub-story win grants that sub-story's card. The card is placed in the first
				// empty deck slot only if that slot is 1 to 4, so slot 0 and the 99 "none" result
				// are skipped.
				PlayerPrefs.SetInt("card" + substorynum, SubCardRare[substorynum-1]);
				int emptydeck = FindEmptyDeck(); // 空いてるデッキを検索
				if(emptydeck > 0 && emptydeck < 5){
				    PlayerPrefs.SetInt("deck" + emptydeck, substorynum);
				}
				PlayerPrefs.Save();
				isCardGet = true;
				CardGetNumber = substorynum;
			    }
			}else{
			    // The highest main story reached is only ever raised, never lowered.
			    if(PlayerPrefs.GetInt("maxstory") < storynum){
				PlayerPrefs.SetInt("maxstory", storynum);
				PlayerPrefs.Save();
			    }
			    // Winning main stories 4, 8 and 11 grants cards 19, 20 and 21 with the value 3,
			    // using the same deck-slot rule as above.
			    if(storynum == 4 && !isCardGet){
				PlayerPrefs.SetInt("card19", 3);
				int emptydeck = FindEmptyDeck();
				if(emptydeck > 0 && emptydeck < 5){
				    PlayerPrefs.SetInt("deck" + emptydeck, 19);
				}
				PlayerPrefs.Save();
				isCardGet = true;
				CardGetNumber = 19;
			    }
			    if(storynum == 8 && !isCardGet){
				PlayerPrefs.SetInt("card20", 3);
				int emptydeck = FindEmptyDeck();
				if(emptydeck > 0 && emptydeck < 5){
				    PlayerPrefs.SetInt("deck" + emptydeck, 20);
				}
				PlayerPrefs.Save();
				isCardGet = true;
				CardGetNumber = 20;
			    }
			    if(storynum == 11 && !isCardGet){
				PlayerPrefs.SetInt("card21", 3);
				int emptydeck = FindEmptyDeck();
				if(emptydeck > 0 && emptydeck < 5){
				    PlayerPrefs.SetInt("deck" + emptydeck, 21);
				}
				PlayerPrefs.Save();
				isCardGet = true;
				CardGetNumber = 21;
			    }
			}
		    }else{
			if(point == 0){
			    bresultnum = Tie;
			}else{
			    bresultnum = Lose;
			}
		    }
		    if(!isBattleEndShow){
			isBattleEndShow = true;
			// A tie or loss shows only the background and the continue panel. A win shows the
			// background plus whichever reward plates apply.
			if(bresultnum == Tie || bresultnum == Lose){
			    GameObject battleendback = Instantiate(BattleEndBackobj, BattleEndBackPos, Quaternion.identity);
			    battleendback.name="BattleEndBack";
			    GameObject battleendcontinue = Instantiate(ContinueObj, ContinuePos, Quaternion.identity);
			    battleendcontinue.transform.localScale = ContinueScale;
			    battleendcontinue.name="Continue";
			}
			else if(bresultnum == Win){ // 戦利品表示など
			    GameObject battleendback = Instantiate(BattleEndBackobj, BattleEndBackPos, Quaternion.identity);
			    battleendback.name="BattleEndBack";

			    if(isCardGet){
				GameObject NewCardPlate = Instantiate(NewCardObj, NewCardPos, Quaternion.identity);
				NewCardPlate.transform.localScale = NewCardScale;
				NewCardPlate.name="NewCard";
				GameObject ResultCardGet = Instantiate(ResultCardGetObj, ResultCardGetPos, Quaternion.identity);
				ResultCardGet.transform.localScale = ResultCardGetScale;
				// CardSprite is indexed by card number minus 1.
				ResultCardGet.GetComponent<SpriteRenderer>().sprite = GameObject.Find("CardManager").GetComponent<CardManager>().CardSprite[CardGetNumber-1];
				ResultCardGet.name="ResultCardGet";
			    }
			    if(GetCardNum > 0){
				GameObject NewStoryPlate = Instantiate(NewStoryObj, NewStoryPos, Quaternion.identity);
				NewStoryPlate.transform.localScale = NewStoryScale;
				NewStoryPlate.name="NewStory";
				GameObject ResultStoryGet = Instantiate(ResultStoryGetObj, ResultStoryGetPos, Quaternion.identity);
				ResultStoryGet.transform.localScale = ResultStoryGetScale;
				ResultStoryGet.GetComponent<SpriteRenderer>().sprite = GameObject.Find("CardManager").GetComponent<CardManager>().CardSprite[GetCardNum-1];
				ResultStoryGet.name="ResultStoryGet";
			    }
			    GameObject battleendclick = Instantiate(BattleEndClickObj, BattleEndClickPos, Quaternion.identity);
			}
		    }
		}
		break;
	    }
	    // Runs every frame. isNowLoading in the called methods makes sure only one loader is
	    // spawned.
	    case BattleGoToNextScene:
		if(point > 0){
		    SelectNextScene();
		}else{
		    GoToMenu();
		}
		break;
	}
    }

    public static void SetGameState(int value){
	GameState = value;
	Debug.Log("BattleManager:SetGameState:" + GameState);
    }

    public static void SetPlayerHand(int value){
	playerHand = value;
    }

    /// <summary>
    /// Picks the enemy slot for this round from the cards that are alive and not crossed out by
    /// BigX. For example, with alive slots 0, 2 and 3 and a BigX on 2, the choice is between 0 and
    /// 3.
    /// </summary>
    private void SetEnemyHand(){

	int[] AliveCard = new int[5]; // 敵のカードを一枚ずつ当たり判定する
	int kazu = 0; // 残ってる敵のカードの数
	int hand;

        /* 敵のカードを一枚ずつ当たり判定 */
	for (int i = 0; i < 5; i++) {
	    if(enemyCardAlive[i]){
		if(!GameObject.Find("BigX" + i)){
		AliveCard[kazu] = i;
		kazu++;
		Debug.Log("enemyCardAlive:" + i);
		}
	    }
	}

	// 敵のカードが残っていない場合出し直し
	if(kazu == 0){
	    for (int i = 0; i < 5; i++) {
		GameObject BigXsign  = GameObject.Find("BigX" + i);
		if(BigXsign != null){
		    AliveCard[kazu] = i;
		    kazu++;
		}
	    }
	}

	hand = UnityEngine.Random.Range(0, kazu);
	enemyHand = AliveCard[hand];
	// A crossed card that gets chosen loses its BigX marker.
	GameObject enemychar  = GameObject.Find("BigX" + enemyHand);
	if(enemychar != null){
	    Destroy(enemychar);
	}

	Debug.Log("enemyHand:" + enemyHand);
    }

    /// <summary>
    /// Returns the result from the player's side. For example, p=Paa (2) and e=Guu (0) gives Win,
    /// and p=Guu against e=Paa gives Lose.
    /// </summary>
    private int HandResult(int p, int e){

	if(p == e){ // 引き分け
	    return Tie;
	}
	if((p == Guu && e == Tyoki)|| (p == Tyoki && e == Paa) || (p == Paa && e == Guu)){ // 勝ち
	    return Win;
	}
	//負け
	return Lose;
    }

    /// <summary>
    /// Deals num enemy cards into slots 0..num-1, giving each a hand, a sprite and the name
    /// "EnemyCard"+i. Cards are placed 0.2 apart here, and SetEnemyCard later spaces them 0.22
    /// apart.
    /// </summary>
    private void MakeEnemyCard(int num){
	Debug.Log("MakeEnemyCard: storynum:" + storynum); 
	if(substorynum > 0){
	    // In a sub-story, slot 0 is the sub-story's own card: its hand comes from CardHand and its
	    // art from CardManager. The other slots are random.
	    enemyCardHand[0] = CardHand[substorynum-1];
	    enemyCardAlive[0] = true;
	    enemycard[0] = Instantiate(EnemyCard, new Vector3(0.8f, 1.4f, 0), Quaternion.identity);
	    enemycard[0].GetComponent<SpriteRenderer>().sprite = GameObject.Find("CardManager").GetComponent<CardManager>().CardSprite[substorynum-1];
	    enemycard[0].name = "EnemyCard" + 0;

	    for (int i = 1; i < num; i++) {
		enemyCardHand[i] = UnityEngine.Random.Range(0, 3);
		enemyCardAlive[i] = true;
		enemycard[i] = Instantiate(EnemyCard, new Vector3(0.8f - 0.2f*i, 1.4f, 0), Quaternion.identity);
		enemycard[i].GetComponent<SpriteRenderer>().sprite = EnemySprite[enemyCardHand[i]];
		enemycard[i].name = "EnemyCard" + i;
	    }
	}else{
	    switch(storynum){
		case 0:
		case 1:
		    // In stories 0 and 1, every enemy card plays the hand that deck0's card beats. For
		    // example, if deck0's card is Guu, all enemy cards are Tyoki.
		    int snum = PlayerPrefs.GetInt("deck0", 0);
		    int cardHand = CardHand[snum - 1];
		    int hand = 0;
		    Debug.Log("deck0:" + snum + " hand:" + cardHand);
		    if(cardHand == Guu){ // グー
			hand = Tyoki; //チョキ
		    }else if(cardHand == Tyoki){ //チョキ
			hand = Paa; //パー
		    }else{ // パー
			hand = Guu; //グー
		    }
		    for (int i = 0; i < num; i++) {
			enemyCardHand[i] = hand;
			enemyCardAlive[i] = true;
			enemycard[i] = Instantiate(EnemyCard, new Vector3(0.8f - 0.2f*i, 1.4f, 0), Quaternion.identity);
			enemycard[i].GetComponent<SpriteRenderer>().sprite = EnemySprite[enemyCardHand[i]];
			enemycard[i].name = "EnemyCard" + i;
		    }
		    break;
		case 4:
		    // Stories 4, 8 and 11 put a special card in slot 0, using CardHand entries 18, 19 and
		    // 20 and EnemySprite 3, 4 and 5. These match cards 19, 20 and 21, which are granted
		    // for winning those stories.
		    enemyCardHand[0] = CardHand[18];
		    enemyCardAlive[0] = true;
		    enemycard[0] = Instantiate(EnemyCard, new Vector3(0.8f, 1.4f, 0), Quaternion.identity);
		    enemycard[0].GetComponent<SpriteRenderer>().sprite = EnemySprite[3];
		    enemycard[0].name = "EnemyCard" + 0;

		    for (int i = 1; i < num; i++) {
			enemyCardHand[i] = UnityEngine.Random.Range(0, 3);
			enemyCardAlive[i] = true;
			enemycard[i] = Instantiate(EnemyCard, new Vector3(0.8f - 0.2f*i, 1.4f, 0), Quaternion.identity);
			enemycard[i].GetComponent<SpriteRenderer>().sprite = EnemySprite[enemyCardHand[i]];
			enemycard[i].name = "EnemyCard" + i;
		    }
		    break;
		case 8:
		    enemyCardHand[0] = CardHand[19];
		    enemyCardAlive[0] = true;
		    enemycard[0] = Instantiate(EnemyCard, new Vector3(0.8f, 1.4f, 0), Quaternion.identity);
		    enemycard[0].GetComponent<SpriteRenderer>().sprite = EnemySprite[4];
		    enemycard[0].name = "EnemyCard" + 0;

		    for (int i = 1; i < num; i++) {
			enemyCardHand[i] = UnityEngine.Random.Range(0, 3);
			enemyCardAlive[i] = true;
			enemycard[i] = Instantiate(EnemyCard, new Vector3(0.8f - 0.2f*i, 1.4f, 0), Quaternion.identity);
			enemycard[i].GetComponent<SpriteRenderer>().sprite = EnemySprite[enemyCardHand[i]];
			enemycard[i].name = "EnemyCard" + i;
		    }
		    break;
		case 11:
		    enemyCardHand[0] = CardHand[20];
		    enemyCardAlive[0] = true;
		    enemycard[0] = Instantiate(EnemyCard, new Vector3(0.8f, 1.4f, 0), Quaternion.identity);
		    enemycard[0].GetComponent<SpriteRenderer>().sprite = EnemySprite[5];
		    enemycard[0].name = "EnemyCard" + 0;

		    for (int i = 1; i < num; i++) {
			enemyCardHand[i] = UnityEngine.Random.Range(0, 3);
			enemyCardAlive[i] = true;
			enemycard[i] = Instantiate(EnemyCard, new Vector3(0.8f - 0.2f*i, 1.4f, 0), Quaternion.identity);
			enemycard[i].GetComponent<SpriteRenderer>().sprite = EnemySprite[enemyCardHand[i]];
			enemycard[i].name = "EnemyCard" + i;
		    }
		    break;
		default:
		    for (int i = 0; i < num; i++) {
			enemyCardHand[i] = UnityEngine.Random.Range(0, 3);
			enemyCardAlive[i] = true;
			enemycard[i] = Instantiate(EnemyCard, new Vector3(0.8f - 0.2f*i, 1.4f, 0), Quaternion.identity);
			enemycard[i].GetComponent<SpriteRenderer>().sprite = EnemySprite[enemyCardHand[i]];
			enemycard[i].name = "EnemyCard" + i;
		    }
		    break;
	    }
	}
    }

    /// <summary>
    /// Lays every dealt slot out in a row, including used ones, at x = 0.8 - 0.22*i and scale 0.06.
    /// For example, slot 3 sits at x = 0.14.
    /// </summary>
    private void SetEnemyCard(){
	Debug.Log("SetEnemyCard:enemyCardMax:" + enemyCardMax + " Num:" +  enemyCardNum);
	for (int i = 0; i < enemyCardMax; i++) {
	    if(enemycard[i] != null){
		Vector3 pos = enemycard[i].transform.position;
		pos.x = 0.8f - 0.22f*i;
		pos.y = 1.4f;
		enemycard[i].transform.position = pos;
		enemycard[i].transform.localScale = new Vector3(0.06f, 0.06f, 0.06f);
	    }
	}
    }

    /// <summary>
    /// Pulls the chosen enemy card to the centre at scale 0.08 while the round result is shown.
    /// </summary>
    private void MoveEnemyCard(){
	GameObject enemychar  = GameObject.Find("EnemyCard" + enemyHand);
	Vector3 pos = enemychar.transform.position;
	pos.x = 0.2f;
	pos.y = 1.1f;
	enemychar.transform.position = pos;
	enemychar.transform.localScale = new Vector3(0.08f, 0.08f, 0.08f);
    }

    private void DestroyEnemyCard(){
	GameObject enemychar  = GameObject.Find("EnemyCard" + enemyHand);
	enemyCardAlive[enemyHand] = false;
	Destroy(enemychar);
    }

    /// <summary>
    /// Called every frame in BattleGoToNextScene, so isSaveStoryNum makes the PlayerPrefs writes
    /// happen once. A sub-story win clears "substory" and returns to StorySystem.
    /// </summary>
    private void SelectNextScene(){
	int num = 0;
	int subnum = 0;

	num = PlayerPrefs.GetInt("mainstory");
	subnum = PlayerPrefs.GetInt("substory");
	// サブストーリーの場合
	if(subnum > 0){
	    if(!isSaveStoryNum){
		isSaveStoryNum = true;
		PlayerPrefs.SetInt("substory", 0);
		PlayerPrefs.Save();
	    }
	    nextscene = "StorySystem";
	}else{
	    num++;
	    //ストーリーの最後まで進んだらタイトルへ
	    if(num > 15){
		num = 3;
		nextscene = "Title";
	    }else{
		//サブストーリーに進む場合
		if(GetCardNum > 0){
		    // A dropped card is stored as "substory", the value Start reads to begin a sub-story
		    // battle.
		    PlayerPrefs.SetInt("substory", GetCardNum);
		    PlayerPrefs.Save();
		}
		nextscene = "StorySystem";
	    }
	    if(!isSaveStoryNum){
		isSaveStoryNum = true;
		PlayerPrefs.SetInt("mainstory", num);
		PlayerPrefs.Save();
	    }
	}

	audiosource.Stop();

	if(!isNowLoading){
	    GameObject loading = Instantiate(NowLoading, new Vector3(0,1,-9.5f), Quaternion.identity);
	    loading.GetComponent<NowLoading>().nextscene = nextscene;
	    isNowLoading = true;
	}
    }


    private void GoToMenu(){
	nextscene = "Title";
	audiosource.Stop();
	if(!isNowLoading){
	    GameObject loading = Instantiate(NowLoading, new Vector3(0,1,-9.5f), Quaternion.identity);
	    loading.GetComponent<NowLoading>().nextscene = nextscene;
	    isNowLoading = true;
	}
    }

    /// <summary>
    /// prob is a percentage checked against a roll from 0 to 99. Drops only happen in main-story
    /// battles. The method scans cards 1..18 for a stored value of 0 or less, marks one random
    /// missing card as owned with the value 1, and returns its number. It returns 0 when there is
    /// no drop or no card is missing.
    /// </summary>
    private int DropSubStory(int prob){
	int snum = 0; // サブストーリーの数
	int randvalue = 100;
	int[] havecardnum = new int[19]; // 統合ストーリーを入手済みかどうか
	int[] emptycardnum = new int[19]; // 統合ストーリーで未入手のストーリー番号
	int emptycardkazu = 0; // 未入手のサブストーリー数
	int getnum = 0; // 戦利品数

	storynum = PlayerPrefs.GetInt("mainstory");
	snum = PlayerPrefs.GetInt("substory");
	if(snum > 0){ // サブストーリーの場合は出ない
	}else{
	    randvalue = UnityEngine.Random.Range(0, 100);
	    if(randvalue < prob){  // prob％の確率で
		for (int i = 1; i < 19; i++) {
		    havecardnum[i] = PlayerPrefs.GetInt("card"+i, 0); //カード所持情報の取得
		    if(havecardnum[i] <= 0){
			emptycardnum[emptycardkazu] = i;
			emptycardkazu++;
		    }
		}
		if(emptycardkazu > 0){ // 未入手のカードがまだある場合
		    randvalue = UnityEngine.Random.Range(0, emptycardkazu); // ランダムに選んで
		    getnum = emptycardnum[randvalue]; // そのカードを決める
		    PlayerPrefs.SetInt("card" + getnum, 1); // カードを入手したことにする
		    PlayerPrefs.Save();
		    Debug.Log("getstory:" + getnum);
		}
	    }
	}
	return getnum;
    }

    // 占い返し発動
    public void playerSkillFix(){
	// Places a marker over the pending enemy slot, which reveals the card about to be played.
	Debug.Log("playerSkillFix:enemyhand:" + enemyHand);
	Vector3 pos = ShowSignsDefaultPos;
	pos.x += ShowSignsGapX*enemyHand;
	GameObject signs = Instantiate(ShowSignsForSkill, pos, Quaternion.identity);
	signs.name = "ShowSignsForSkill";
	isSkillFix = true;

    }

    // 消しゴム発動
    public void playerSkillErase(){
	// Removes one random living enemy card. This lowers enemyCardNum, so it can end the battle on
	// the next BattleCardSelect frame.
	int[] AliveCard = new int[5];
	int kazu = 0;
	int destroynum;
	GameObject enemychar;
	for (int i = 0; i < 5; i++) {
	    if(enemyCardAlive[i]){
		AliveCard[kazu] = i;
		kazu++;
	    }
	}
	destroynum = UnityEngine.Random.Range(0, kazu);
	enemychar  = GameObject.Find("EnemyCard" + AliveCard[destroynum]);
	Destroy(enemychar);
	enemyCardAlive[AliveCard[destroynum]] = false;
	enemyCardNum--;
	// The erased slot is already marked dead, so the new pick cannot land on it again.
	if(AliveCard[destroynum] == enemyHand){ // 占い返し発動中だった場合 敵のカードを再選出
	    if(isSkillFix){
		GameObject eCsign  = GameObject.Find("ShowSignsForSkill");
		Destroy(eCsign);
		isSkillFix = false;
	    }
	    SetEnemyHand();
	}
	Debug.Log("playerSkillErase:enemyhand:" + AliveCard[destroynum]);
    }

    // 手札リプレイ発動
    public void playerSkillAgain(){
	// Revives one random player card whose isCardAlive is false and removes its shadow, so the
	// card can be played again.
	int[] UnSelectCard = new int[5];
	int kazu = 0;
	int restart;
	GameObject card;
	GameObject cardShadow;
	for (int i = 0; i < 5; i++) {
	    GameObject playercard = GameObject.Find("Card" + i);
    	    if(playercard != null){
		if(!playercard.GetComponent<BattleCardClick>().isCardAlive){ // 使われなかったカードを発見したら
		    UnSelectCard[kazu] = i;
		    kazu++;
		}
	    }
	}
	restart = UnityEngine.Random.Range(0, kazu);
	card  = GameObject.Find("Card" + UnSelectCard[restart]);
	card.GetComponent<BattleCardClick>().isCardAlive = true;
	card.GetComponent<BattleCardClick>().isShadow = false;
	cardShadow = GameObject.Find("CardShadow" + UnSelectCard[restart]);
	Destroy(cardShadow);
    }

    // XXなし発動
    public void playerSkillDontUse(){
	// Crosses out one random living, unmarked enemy card with BigX. Once a BigX marker exists,
	// SetEnemyHand skips that slot.
	Debug.Log("playerSkillDontUse:enemyhand:" + enemyHand);
	int[] AliveCard = new int[5];
	int kazu = 0;
	int num = 0;
	Vector3 pos;

	for (int i = 0; i < 5; i++) {
	    if(enemyCardAlive[i]){
		if(!GameObject.Find("BigX" + i)){
		    AliveCard[kazu] = i;
		    kazu++;
		}
	    }
	}

	if(kazu <= 1){ // 一枚になった場合は何もしない
	    return;
	}

	num = UnityEngine.Random.Range(0, kazu);
	pos = BigXDefaultPos;
	pos.x += ShowSignsGapX*AliveCard[num];
	GameObject BigXsign = Instantiate(BigX, pos, Quaternion.identity);
	BigXsign.name = "BigX" + AliveCard[num];

	// If the crossed card was the pending one, the enemy hand is redrawn until a different slot is
	// picked.
	while(AliveCard[num] == enemyHand){ // 発動中のカードだった場合、敵のカードを再選出
	    if(isSkillFix){
		GameObject eCsign  = GameObject.Find("ShowSignsForSkill");
		Destroy(eCsign);
		isSkillFix = false;
	    }
	    SetEnemyHand();
	}
	isSkillBigX = true;

    }

    // リセット発動
    public void playerSkillReset(){
	Debug.Log("playerSkillReset:enemyhand:" + enemyHand);
	// Only sets a flag. Update calls GameReset once the cut-in stops.
	isSkillReset = true;
    }

    // 相殺発動
    public void playerSkillChange(){
	// Changes one random living enemy card to a different hand. Adding 1 or 2 modulo 3 can never
	// leave the hand the same. For example, Paa (2) + 1 gives 0, which is Guu.
	Debug.Log("playerSkillChange:enemyhand:" + enemyHand);
	int[] AliveCard = new int[5];
	int kazu = 0;
	int num;
	Vector3 pos;
	GameObject enemycard;
	int enemyhand;
	int changehand;
	for (int i = 0; i < 5; i++) {
	    if(enemyCardAlive[i]){
		AliveCard[kazu] = i;  // 残ってるカードを把握して
		kazu++;
	    }
	}
	num = UnityEngine.Random.Range(0, kazu); // 選ぶ
	pos = ShowSignsDefaultPos;
	pos.x += ShowSignsGapX*AliveCard[num];  // 演出のいちをきめ
	GameObject chsign = Instantiate(Change, pos, Quaternion.identity); // 演出に合わせて
	chsign.name = "Change" + AliveCard[num];
	isSkillChange = true;   // 相殺使用フラグON
	enemyhand = enemyCardHand[AliveCard[num]];
	changehand = UnityEngine.Random.Range(1,3);
	enemyCardHand[AliveCard[num]] = (changehand + enemyhand)%3;
	Debug.Log("Change:" + enemyhand + "->" + enemyCardHand[AliveCard[num]] + "(changehand=" + changehand);
	enemycard  = GameObject.Find("EnemyCard" + AliveCard[num]);
	enemycard.GetComponent<SpriteRenderer>().sprite = EnemySprite[enemyCardHand[AliveCard[num]]];
    }

    // バトル背景セット
    public void ChangeBGforBattle(int i){
	Debug.Log("ChangeBG:" + i);

	// サブストーリー　リュウくんの場合だけhyottekoスカイボックスに変更する
	if(i == 6){
	    RenderSettings.skybox = starskybox;
	}else{
	    RenderSettings.skybox = skybox;
	}

	BackGround = GameObject.Find("9ground");
	BackGround.transform.localPosition = pos[i];
    }

    // 空いてるデッキを探す
    private int FindEmptyDeck(){
	int deck; // 親のカード番号
	int EmptyDeckNum = 99; // 空いてるデッキ番号（最大は4)
	bool emptdefined = false; // 空いてるデッキを発見してるかどうか
	for (int i = 0; i < 5; i++) { // 親２枚、子3枚確認
	    deck = PlayerPrefs.GetInt("deck"+i, 0);
	    Debug.Log("FindEmptyDeck:i" + i + "num" + deck);
	    if(deck == 0){
		Debug.Log("SetEmptyDeckNum:" + i);
		if(!emptdefined){
		    EmptyDeckNum = i;
		    emptdefined = true;
		}
	    }
	}
	Debug.Log("FindEmptyDeck:" + EmptyDeckNum);
	return EmptyDeckNum;
    }
}
