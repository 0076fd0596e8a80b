/*
 * Lets the player put a clicked card into the deck slot chosen through ClickAction.Ban. The card
 * number comes from the object's name, and the five static fields CardBanV to CardBanZ mirror the
 * PlayerPrefs keys deck0 to deck4, which every instance's Start reloads. A click is refused when
 * the card already sits in any slot. Otherwise the slot image takes this card's sprite, the deck
 * key and a per-slot key are saved, and FirstCardManager.isMouseClicked is raised. Because the
 * fields are static, every card instance reads and writes the same slot state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClickChange : MonoBehaviour, IPointerClickHandler
{
    GameObject[] tmp = new GameObject[21];
    int[] CardHand = new int[] { 2, 2, 1, 1, 0, 0, 2, 2, 2, 2, 1, 1, 1, 1, 0, 0, 0, 0, 0, 1, 2 };
    /// <summary>
    /// Last card number clicked on any instance, set from the object name before the click-count
    /// check.
    /// </summary>
    public static int CardBan;
    /// <summary>
    /// Card numbers held by slots 0 to 4 in the order V, W, X, Y, Z; a slot with no saved key reads
    /// as 0.
    /// </summary>
    public static int CardBanV;
    public static int CardBanW;
    public static int CardBanX;
    public static int CardBanY;
    public static int CardBanZ;

    /// <summary>
    /// Set from outside through SetCardNum. This value, not the name-derived CardBan, goes into
    /// per-slot keys such as firstcard.
    /// </summary>
    private int CardNum;

    const int Guu = 0;
    const int Tyoki = 1;
    const int Paa = 2;
    public GameObject DragCard;
    public GameObject deck0;
    public GameObject deck1;
    public GameObject deck2;
    public GameObject deck3;
    public GameObject deck4;

    public void SetCardNum(int n)
    {
        CardNum = n;
    }
    public int GetCardNum()
    {
        Debug.Log("GetCardNum"+CardNum);
        return CardNum;
    }

    // Use this for initialization
    void Start()
    {
        DragCard = GameObject.Find("DragCard");
        deck0 = GameObject.Find("Deck0");
        deck1 = GameObject.Find("Deck1");
        deck2 = GameObject.Find("Deck2");
        deck3 = GameObject.Find("Deck3");
        deck4 = GameObject.Find("Deck4");

        // Missing keys read as 0, and names yield only 1 to 21, so an empty slot never blocks a
        // card.
        CardBanV = PlayerPrefs.GetInt("deck" + 0, 0);
        CardBanW = PlayerPrefs.GetInt("deck" + 1, 0);
        CardBanX = PlayerPrefs.GetInt("deck" + 2, 0);
        CardBanY = PlayerPrefs.GetInt("deck" + 3, 0);
        CardBanZ = PlayerPrefs.GetInt("deck" + 4, 0);



    }
    //カードクリック
    public void OnPointerClick(PointerEventData eventData)
    {

        // Card7 gives 7. A name outside Card1 to Card21 leaves CardBan at its previous value,
        // which all instances share.
        switch (gameObject.name)
        {
            case "Card1":
                CardBan = 1;
                break;
            case "Card2":
                CardBan = 2;
                break;
            case "Card3":
                CardBan = 3;
                break;
            case "Card4":
                CardBan = 4;
                break;

            case "Card5":
                CardBan = 5;
                break;
            case "Card6":
                CardBan = 6;
                break;
            case "Card7":
                CardBan = 7;
                break;
            case "Card8":
                CardBan = 8;
                break;
            case "Card9":
                CardBan = 9;
                break;
            case "Card10":
                CardBan = 10;
                break;

            case "Card11":
                CardBan = 11;
                break;
            case "Card12":
                CardBan = 12;
                break;
            case "Card13":
                CardBan = 13;
                break;
            case "Card14":
                CardBan = 14;
                break;
            case "Card15":
                CardBan = 15;
                break;
            case "Card16":
                CardBan = 16;
                break;

            case "Card17":
                CardBan = 17;
                break;
            case "Card18":
                CardBan = 18;
                break;
            case "Card19":
                CardBan = 19;
                break;
            case "Card20":
                CardBan = 20;
                break;
            case "Card21":
                CardBan = 21;
                break;
        }

        // Only single clicks change slots; a double click has still updated CardBan above.
        if (eventData.clickCount == 1)
        {
            // Ban values 1 to 5 map to slots 0 to 4. Each case checks the five slots in order and
            // logs the first match, so a card already anywhere in the deck, the target slot
            // included, changes nothing.
            switch (ClickAction.Ban)
            {
                case (1):
                    // For example, with deck0 holding 7 and Ban 1, clicking Card7 matches
                    // CardBanV, logs v+v and saves nothing.
                    if (CardBan == CardBanV)
                    {
                        Debug.Log("v+v");
                    }
                    else
                    if (CardBan == CardBanW)
                    {
                        Debug.Log("v+w");
                    }
                    else
                    if (CardBan == CardBanX)
                    {
                        Debug.Log("v+x");
                    }
                    else
                    if (CardBan == CardBanY)
                    {
                        Debug.Log("v+y");
                    }
                    else
                    if (CardBan == CardBanZ)
                    {
                        Debug.Log("v+z");
                    }
                    else
                    {
                        // The slot shows this card's sprite at once. CardBanV is updated so that
                        // later duplicate checks see the new card without rereading PlayerPrefs.
                        deck0.GetComponent<Image>().sprite = GetComponent<Image>().sprite;
                        SetDeck(0, CardBan);
                        CardBanV = CardBan;
                        // Saved right away, so the choice is written even if the scene is left
                        // without any further save.
                        PlayerPrefs.SetInt("firstcard", CardNum);
                        PlayerPrefs.Save();
                        // Tells FirstCardManager that a slot changed; every successful case raises
                        // this flag.
                        FirstCardManager.isMouseClicked = true;
                    }
                    break;
                case (2):
                    // Same checks for slot 1, which uses CardBanW and the secondcard key.
                    if (CardBan == CardBanV)
                    {
                        Debug.Log("w+v");
                    }
                    else
                    if (CardBan == CardBanW)
                    {
                        Debug.Log("w+w");
                    }
                    else
                    if (CardBan == CardBanX)
                    {
                        Debug.Log("w+x");
                    }
                    else
                    if (CardBan == CardBanY)
                    {
                        Debug.Log("w+y");
                    }
                    else
                    if (CardBan == CardBanZ)
                    {
                        Debug.Log("w+z");
                    }
                    else
                    {
                        deck1.GetComponent<Image>().sprite = GetComponent<Image>().sprite;
                        SetDeck(1, CardBan);
                        CardBanW = CardBan;
                        PlayerPrefs.SetInt("secondcard", CardNum);
                        PlayerPrefs.Save();
                        FirstCardManager.isMouseClicked = true;
                    }
                    break;
                case (3):
                    // For slot 2, clicking Card12 when no slot holds 12 copies its sprite to
                    // deck2, saves deck2 as 12 and sets CardBanX to 12.
                    if (CardBan == CardBanV)
                    {
                        Debug.Log("x+v");
                    }
                    else
                    if (CardBan == CardBanW)
                    {
                        Debug.Log("x+w");
                    }
                    else
                    if (CardBan == CardBanX)
                    {
                        Debug.Log("x+x");
                    }
                    else
                    if (CardBan == CardBanY)
                    {
                        Debug.Log("x+y");
                    }
                    else
                    if (CardBan == CardBanZ)
                    {
                        Debug.Log("x+z");
                    }
                    else
                    {
                        // Slot 2 writes the "thirdcard" key.
                        deck2.GetComponent<Image>().sprite = GetComponent<Image>().sprite;
                        SetDeck(2, CardBan);
                        CardBanX = CardBan;
                        PlayerPrefs.SetInt("thirdcard", CardNum);
                        PlayerPrefs.Save();
                        FirstCardManager.isMouseClicked = true;
                    }
                    break;
                case (4):
                    // Slot 3 uses CardBanY and the fourcard key.
                    if (CardBan == CardBanV)
                    {
                        Debug.Log("y+v");
                    }
                    else
                    if (CardBan == CardBanW)
                    {
                        Debug.Log("y+w");
                    }
                    else
                    if (CardBan == CardBanX)
                    {
                        Debug.Log("y+x");
                    }
                    else
                    if (CardBan == CardBanY)
                    {
                        Debug.Log("y+y");
                    }
                    else
                    if (CardBan == CardBanZ)
                    {
                        Debug.Log("y+z");
                    }
                    else
                    {
                        deck3.GetComponent<Image>().sprite = GetComponent<Image>().sprite;
                        SetDeck(3, CardBan);
                        CardBanY = CardBan;
                        PlayerPrefs.SetInt("fourcard", CardNum);
                        PlayerPrefs.Save();
                        FirstCardManager.isMouseClicked = true;
                    }
                    break;
                case (5):
                    // Slot 4 uses CardBanZ and the fivcard key, and it is the only case that also
                    // sets FirstCardManager.thirdCard.
                    if (CardBan == CardBanV)
                    {
                        Debug.Log("z+v");
                    }
                    else
                    if (CardBan == CardBanW)
                    {
                        Debug.Log("z+w");
                    }
                    else
                    if (CardBan == CardBanX)
                    {
                        Debug.Log("z+x");
                    }
                    else
                    if (CardBan == CardBanY)
                    {
                        Debug.Log("z+y");
                    }
                    else
                    if (CardBan == CardBanZ)
                    {
                        Debug.Log("z+z");
                    }
                    else
                    {
                        deck4.GetComponent<Image>().sprite = GetComponent<Image>().sprite;
                        SetDeck(4, CardBan);
                        CardBanZ = CardBan;
                        PlayerPrefs.SetInt("fivcard", CardNum);
                        PlayerPrefs.Save();
                        FirstCardManager.thirdCard = CardNum;
                        FirstCardManager.isMouseClicked = true;
                    }
                    break;


            }
        }
    }

    private void SaveCard(int n, int r)
    {
        int SaveNum = 0;
        SaveNum = PlayerPrefs.GetInt("card" + n, 0);
        if (SaveNum < r)
        {
            PlayerPrefs.SetInt("card" + n, r);
            PlayerPrefs.Save();
        }
    }
    private void SetDeck(int decknum, int cardnum)
    {
        // Writes "deck" followed by the slot number, the same keys Start reads back, and saves at
        // once.
        PlayerPrefs.SetInt("deck" + decknum, cardnum);
        PlayerPrefs.Save();
    }
}
