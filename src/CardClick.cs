/*
 * Handles taps on the cards offered during the opening pick. While a card is marked alive, a click
 * stores it in PlayerPrefs as a deck slot, as a named pick and as an owned card with a rarity
 * value, sets story flags, and passes the pick to FirstCardManager through its static fields. The
 * slot and rarity used depend on FirstCardManager.GameState at the moment of the click, and
 * isMouseClicked tells the manager a click happened. Card numbers are 1-based throughout.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CardClick : MonoBehaviour
{
    private const int Guu = 0;
    private const int Tyoki = 1;
    private const int Paa = 2;

    int CardNum;
    public bool isCardSelected;//カードを選択しているか
    public bool isCardAlive;//カードが選択可
    public GameObject CardShadow;

    Vector3 defaultPos;//デフォルト位置
    Vector3 targetPos;//目標位置



    /// <summary>
    /// Hand of each card, indexed by card number minus one, so card 1 is CardHand[0], which is Paa.
    /// A CardNum outside 1 to 21 would index out of range here.
    /// </summary>
    int[] CardHand = new int[21] { Paa, Paa, Tyoki, Tyoki, Guu, Guu, Paa, Paa, Paa, Paa,
                                Tyoki, Tyoki, Tyoki, Tyoki, Guu, Guu, Guu,
                                Guu, Guu, Tyoki, Paa};
    // Start is called before the first frame update
    void Start()
    {
        // Captures the world position the card has when Start runs, which already reflects any
        // earlier SetDefaultPos call.
        defaultPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {


    }

    //フィールドのカードの値を代入
    public void SetCardNum(int n)
    {

        CardNum = n;
    }

    //フィールドのカードの値を取得
    public int GetCardNum()
    {

        return CardNum;

    }

    //フィールドのカードの選択できるかを送る
    public bool GetisCardSelected()
    {

        return isCardSelected;
    }

    public void SetisCardSelected(bool t)
    {


        isCardSelected = t;
    }


    public void SetisCardAlive(bool t)
    {

        isCardAlive = t;
    }

    //デフォルト位置を更新
    public void SetDefaultPos(Vector3 v)
    {
        // Copies each component and then moves the card there in world space, so the stored
        // default and the shown position stay equal.
        defaultPos.x = v.x;
        defaultPos.y = v.y;
        defaultPos.z = v.z;
        transform.position = defaultPos;
    }

    //  クリックされた時の処理
    private void OnMouseDown()
    {



        // Cards not marked alive ignore clicks entirely, so the manager never sees isMouseClicked
        // from them.
        if (isCardAlive)
        {
            Debug.Log("CardNum:" + CardNum + " Hand(Guu=0,Tyoki=1,Paa=2):" + CardHand[CardNum - 1] + " isCardSelected:" + isCardSelected);
            switch (FirstCardManager.GameState)
            {

                // The first pick records rarity 5 and fills deck slot 0. The second and third
                // picks use rarity 3 and fill slots 1 and 2.
                case FirstCardManager.PickFirstCard:
                    SaveCard(CardNum, 5);
                    SetDeck(0, CardNum);
                    PlayerPrefs.SetInt("firstcard", CardNum);
                    Storyfivesixseven();
                    // Flushes the pick key and the story flags written just above. SaveCard and
                    // SetDeck flush their own writes.
                    PlayerPrefs.Save();
                    FirstCardManager.firstCard = CardNum;
                    FirstCardManager.isMouseClicked = true;
                    break;
                case FirstCardManager.PickSecondCard:
                    SaveCard(CardNum, 3);
                    SetDeck(1, CardNum);
                    PlayerPrefs.SetInt("secondcard", CardNum);
                    Storyfivesixseven();
                    PlayerPrefs.Save();
                    FirstCardManager.secondCard = CardNum;
                    FirstCardManager.isMouseClicked = true;
                    break;
                case FirstCardManager.PickThirdCard:
                    SaveCard(CardNum, 3);
                    SetDeck(2, CardNum);
                    PlayerPrefs.SetInt("thirdcard", CardNum);
                    Storyfivesixseven();
                    PlayerPrefs.Save();
                    FirstCardManager.thirdCard = CardNum;
                    FirstCardManager.isMouseClicked = true;
                    break;
                // Once all picks are done, a click only signals the manager and writes nothing.
                case FirstCardManager.AllCardsPicked:
                    FirstCardManager.isMouseClicked = true;
                    break;


            }
        }
    }

    /** ユーザーデータをセーブする */
    private void SaveCard(int n, int r)
    {
        int a = 0;
        a = PlayerPrefs.GetInt("card" + n, 0);

        // Keeps the highest value ever saved. With 5 stored, a later SaveCard(n, 3) leaves it at
        // 5; with nothing stored, the default 0 lets any positive r through.
        if (a < r)
        {
            PlayerPrefs.SetInt("card" + n, r);
            PlayerPrefs.Save();
        }

    }

    /** デッキをセーブする */
    private void SetDeck(int decknum, int cardnum)
    {
        PlayerPrefs.SetInt("deck" + decknum, cardnum);
        PlayerPrefs.Save();
    }




    //カードが大きくなる
    private void MakeCardBig(Vector3 smallscale, Vector3 bigscale)
    {
        Vector3 tmp = this.transform.localScale;//最終的な位置を計算するための作業用変数
        // Each call adds one twentieth of the gap between the two scales and clamps at the big
        // one. For example, going from 1 to 2 grows by 0.05 per call and reaches 2 after 20 calls.
        tmp.x = tmp.x + (bigscale.x - smallscale.x) / 20;
        if (tmp.x > bigscale.x)
        {
            tmp.x = bigscale.x;
        }

        tmp.y = tmp.y + (bigscale.y - smallscale.y) / 20;
        if (tmp.y > bigscale.y)
        {
            tmp.y = bigscale.y;
        }

        this.transform.localScale = tmp;

    }


    // ストーリー５、６，７の進行
    private void Storyfivesixseven()
    {

        // Cards 1 to 6 set one of three story keys, in pairs, to 0 or 1. Any other card number
        // leaves the story keys untouched.
        switch (CardNum)
        {

            case 1:
                PlayerPrefs.SetInt("story5", 0);
                break;
            case 2:
                PlayerPrefs.SetInt("story5", 1);
                break;
            case 3:
                PlayerPrefs.SetInt("story6", 0);
                break;
            case 4:
                PlayerPrefs.SetInt("story6", 1);
                break;
            case 5:
                PlayerPrefs.SetInt("story7", 0);
                break;
            case 6:
                PlayerPrefs.SetInt("story7", 1);
                break;

        }
    }


}
