/*
 * Rebuilds one deck slot from saved data. ReadDeck reads all five deck entries and their rarity
 * values from PlayerPrefs, then acts only on the entry whose index matches this object's name,
 * Deck0 to Deck4. For that entry it places the object in a row, resets its scale, shows the
 * matching sprite and passes the card number to the DeckCard on the same object, which must be
 * present. Update refreshes the isDeck references every frame by name lookup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DeckDate : MonoBehaviour
{
    public GameObject isDeck0;
    public GameObject isDeck1;
    public GameObject isDeck2;
    public GameObject isDeck3;
    public GameObject isDeck4;
    bool isDeckRead;
    bool isNewDeck3;
    bool isNewDeck4;
    int PlayerHandDeckNum;
    static Dictionary<string, int> aa;
    int[] deck = new int[5];
    int[] rare = new int[5];
    public GameObject Card;
    public Sprite[] CardSprite = new Sprite[21];
    /// <summary>
    /// Number of slots read by ReadDeck; the deck and rare arrays hold exactly this many.
    /// </summary>
    static int maxdecknum = 5;
    static int decknum;
    int[] CardSet = new int[21];


    // Start is called before the first frame update
    void Start()
    {

        // decknum is static, so this resets it for every DeckDate instance each time any one of
        // them starts.
        decknum = 0;
        if (!isDeckRead)
        {
            ReadDeck();
        }

    }

    // Update is called once per frame
    void Update()
    {
        //カード枚数確認用
        isDeck0 = GameObject.Find("Deck0");
        // Each lookup gives null while no object of that name exists, so these fields show which
        // deck slots are present. Any value set in the inspector is replaced on the first frame.
        isDeck1 = GameObject.Find("Deck1");
        isDeck2 = GameObject.Find("Deck2");
        isDeck3 = GameObject.Find("Deck3");
        isDeck4 = GameObject.Find("Deck4");

    }


    void ReadDeck()
    {

        Debug.Log("ReadDeck");

        for (int i = 0; i < maxdecknum; i++)
        {
            // A slot that was never saved reads 0, meaning no card.
            deck[i] = PlayerPrefs.GetInt("deck" + i, 0);
            Debug.Log("deck" + i + "card no." + deck[i]);

            // Rarity is stored under the card number, so slot 2 holding card 7 reads card7.
            rare[i] = PlayerPrefs.GetInt("card" + deck[i], 0);
            Debug.Log("rare" + rare[i]);


            switch (this.gameObject.name)
            {

                case "Deck0":
                    if (i == 0)
                    {
                        Debug.Log("1");
                        // Slots are spaced 250 apart starting at x = -500: slot 0 sits at -500,
                        // slot 2 at 0 and slot 4 at 500, all at y = 100.
                        transform.localPosition = new Vector3(-500 + 250 * i, 100, 0);
                        transform.localScale = new Vector3(1, 1, 1);
                        // Sprites are indexed by card number minus one, so slots 0 to 2 rely on
                        // holding a card numbered 1 or higher.
                        GetComponent<Image>().sprite = CardSprite[deck[i] - 1];
                        GetComponent<DeckCard>().SetCardNum(deck[i]);
                    }
                    break;

                case "Deck1":

                    if (i == 1)
                    {
                        Debug.Log("2");
                        transform.localPosition = new Vector3(-500 + 250 * i, 100, 0);
                        transform.localScale = new Vector3(1, 1, 1);
                        GetComponent<Image>().sprite = CardSprite[deck[i] - 1];
                        GetComponent<DeckCard>().SetCardNum(deck[i]);
                    }
                    break;

                case "Deck2":
                    if (i == 2)
                    {
                        Debug.Log("3");
                        transform.localPosition = new Vector3(-500 + 250 * i, 100, 0);
                        transform.localScale = new Vector3(1, 1, 1);
                        GetComponent<Image>().sprite = CardSprite[deck[i] - 1];
                        GetComponent<DeckCard>().SetCardNum(deck[i]);
                    }
                    break;

                case "Deck3":
                    if (i == 3)
                    {
                        Debug.Log("4");
                        transform.localPosition = new Vector3(-500 + 250 * i, 100, 0);
                        transform.localScale = new Vector3(1, 1, 1);
                        // Slots 3 and 4 may be empty. With a stored 0, the object keeps its
                        // current sprite and card number and is only moved and rescaled.
                        if (deck[i] > 0)
                        {

                            GetComponent<Image>().sprite = CardSprite[deck[i] - 1];
                            GetComponent<DeckCard>().SetCardNum(deck[i]);

                        }

                    }
                    break;

                case "Deck4":
                    if (i == 4)
                    {
                        Debug.Log("5");
                        transform.localPosition = new Vector3(-500 + 250 * i, 100, 0);
                        transform.localScale = new Vector3(1, 1, 1);
                        if (deck[i] > 0)
                        {
                            GetComponent<Image>().sprite = CardSprite[deck[i] - 1];
                            GetComponent<DeckCard>().SetCardNum(deck[i]);

                        }

                    }
                    break;

            }
            // Set inside the loop, after the first pass; Start checks it before calling ReadDeck.
            isDeckRead = true;

        }
    }

    /** ユーザーデータをセーブする */
    private void SaveCard(int n, int r)
    {
        int a = 0;
        a = PlayerPrefs.GetInt("card" + n, 0);

        if (a < r)
        {
            PlayerPrefs.SetInt("card" + n, r);
            PlayerPrefs.Save();
        }

    }

    private void SetDeck(int decknum, int cardnum)
    {
        PlayerPrefs.SetInt("deck" + decknum, cardnum);
        PlayerPrefs.Save();
    }


}
