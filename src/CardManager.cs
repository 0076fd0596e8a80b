/*
 * Builds the player's deck row for a normal battle from PlayerPrefs and passes each game state on
 * to the card and skill objects. Objects are named "Card" or "Skill" plus their slot index, and
 * the static methods find them by name, so they need no instance. Start reads the deck, then sets
 * BattleCardSelect, which updates BattleManager and every object. DeSelectCard and ResetSelectCard
 * clear the selection flags across the row.
 */
using UnityEngine;

public class CardManager : MonoBehaviour {

    /// <summary>
    /// The same values as the matching constants in BattleTutorialManager.
    /// </summary>
    private const int BattleCardSelect = 4;
    private const int BattleFinalSelect = 5;
    private const int BattleResult = 6;
    private const int BattleEnd = 7;

    public GameObject Card;
    public GameObject Skill;
    /// <summary>
    /// Parallel to CardFileName, indexed by card number minus one.
    /// </summary>
    public Sprite[] CardSprite = new Sprite[21];

    Sprite CardImgSprite;
    private string[] CardFileName = { "card01_himawari", "card02_sakura", "card03_scorpion", "card04_canser", "card05_diamond", "card06_emerald", "card07_tulip", "card08_ivy", "card09_delphinium", "card10_higanbana", "card11_snake", "card12_aquarius", "card13_sheep", "card14_libra", "card15_tigereye", "card16_sapphire", "card17_aio", "card18_aquamarine", "card19_tartetatin", "card20_gateau", "card21_shortcake" };
    public static int GameState = 99;
    /// <summary>
    /// Holds the card object for a slot, then is overwritten with the skill object when the slot
    /// has one.
    /// </summary>
    GameObject[] tmp = new GameObject[5];
    private bool isDeckRead = false;
    private static int decknum = 0;
    private int[] deck = new int[5];
    private int[] rare = new int[5];
    private static int maxdecknum = 5;

    // Use this for initialization
    void Start () {
        if (!isDeckRead)
        {
            ReadDeck();
        }
     
        SetGameState(BattleTutorialManager.BattleCardSelect);
    }
	
	// Update is called once per frame
	void Update () {
	}

    public void ReadDeck() {
        Debug.Log("ReadDeck");
        decknum = 0;
        for (int i = 0; i < maxdecknum; i++)
        {
            deck[i] = PlayerPrefs.GetInt("deck" + i, 0);
            Debug.Log("deck" + i + "card no." + deck[i]);
            // Above 3 a skill object is added above the card; above 4 that skill can also erase.
            rare[i] = PlayerPrefs.GetInt("card" + deck[i], 0);
            //デッキ使用中
            if (deck[i] > 0)
            {
                // Card objects are named by slot index; decknum counts the filled slots.
                tmp[i] = Instantiate(Card, new Vector3(-0.75f + 0.3f * i, 0.66f, 0), Quaternion.identity);
                tmp[i].transform.localScale = new Vector3(0.08f, 0.08f, 0.08f);
                tmp[i].GetComponent<SpriteRenderer>().sprite = CardSprite[deck[i] - 1];
                tmp[i].GetComponent<BattleCardClick>().SetCardNum(deck[i]);
                // Unlike the tutorial's ReadDeck, each card here also learns its slot index.
                tmp[i].GetComponent<BattleCardClick>().SetDeckNum(i);
                tmp[i].GetComponent<BattleCardClick>().SetGameState(BattleTutorialManager.BattleCardSelect);
                tmp[i].name = "Card" + i;
                tmp[i].GetComponent<BattleCardClick>().SetisCardAlive(true);
                if (rare[i] > 3)                
                {
                    tmp[i] = Instantiate(Skill, new Vector3(-0.75f + 0.3f * i, 0.93f, 0), Quaternion.identity);
                    tmp[i].GetComponent<CardSkill>().SetCardSkill(deck[i]);
                    tmp[i].GetComponent<CardSkill>().SetDeckNum(i);
                    tmp[i].name = "Skill" + i;

                    if (rare[i] > 4) {
                        tmp[i].GetComponent<CardSkill>().SetCardSkillErase();
                    }
                }
                decknum++;
            }
        }
        isDeckRead= true;
    }

    /// <summary>
    /// num is 0-based here, unlike the 1-based card numbers stored in the deck.
    /// </summary>
    private Sprite GetCardImgfromResource(int num)
    {
        return Resources.Load<Sprite>("Image/" + CardFileName[num]);
    }

    //1回戦使用したカード以外をセレクトを変える処理
    public static void DeSelectCard(int CardNum) {
        Debug.Log("DeSelectCard:"+CardNum+"decknum=" + decknum);
        // The loop runs over every slot, and an empty slot has no card.
        for (int i = 0; i < maxdecknum; i++)
        {
            GameObject Card_obj = GameObject.Find("Card" + i);
            if (Card_obj == null) continue;
            int n = Card_obj.GetComponent<BattleCardClick>().GetCardNum();
            Debug.Log("i:"+i+" n:"+ n);
            // Cards with the given card number keep their selection, so two slots holding the same
            // card number would both stay selected.
            if (n != CardNum)
            {
                Debug.Log("isCardSelected=false");
                Card_obj.GetComponent<BattleCardClick>().SetisCardSelected(false);
            }
        }
    }

    //タイマーが続くのでセレクトをリセットする
    public static void ResetSelectCard()
    {
        // Clears the selection on every card still present.
        for (int i = 0; i < maxdecknum; i++)
        {
            GameObject Card_obj = GameObject.Find("Card" + i);
            if (Card_obj == null) continue;
            Card_obj.GetComponent<BattleCardClick>().SetisCardSelected(false);
        }
    }

    /// <summary>
    /// Writes both this class's state and BattleManager's, then updates every existing card and
    /// skill object; empty slots are skipped.
    /// </summary>
    public static void SetGameState(int g)
    {
        GameState = g;
        BattleManager.GameState = g;
        for (int i=0;i<maxdecknum;i++) {
                GameObject Card_obj = GameObject.Find("Card"+i);
            if (Card_obj != null)
            {
                Card_obj.GetComponent<BattleCardClick>().SetGameState(g);
            }
            Card_obj = GameObject.Find("Skill" + i);
            if (Card_obj != null)
            {
                Card_obj.GetComponent<CardSkill> ().SetGameState (g);
            }
        }

    }

    public static int ReturnDeckNum() {
        // The number of filled slots counted by the last ReadDeck.
        return decknum;
    }
}
