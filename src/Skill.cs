/*
 * Picks a sprite for this object from its parent's name on start. For parents Card1 to Card6, the
 * choice depends on that card's saved value in PlayerPrefs; for Card7 to Card21, each card has a
 * fixed sprite. A parent with any other name leaves the current sprite unchanged. The object needs
 * a parent and an Image.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Skill : MonoBehaviour
{
    private GameObject _parent;
    /// <summary>
    /// Seven sprites, indexed 0 to 6 by the branches below. Index 6 is the fallback for low values
    /// and for most fixed cards.
    /// </summary>
    public Sprite[] CardSprite = new Sprite[7];
    static Dictionary<string, int> ab;


    // Start is called before the first frame update
    void Start()
    {
        // The name check below needs a parent, so an object without one cannot run this Start.
        _parent = transform.parent.gameObject;
        Debug.Log("Parent:" + _parent.name);
        switch (_parent.name)
        {

            case "Card1":
                var card1 = PlayerPrefs.GetInt("card1", 0);
                // Uses three bands. A value above 4 gets sprite 0, exactly 4 gets this card's
                // middle sprite, and 3 or less, including an unsaved 0, gets sprite 6. A first
                // pick saved as 5 lands in the first band; later picks saved as 3 land in the
                // last.
                if (card1 > 4)
                {
                    GetComponent<Image>().sprite = CardSprite[0];

                }
                else if (card1 > 3)
                {
                    // Cards 1 and 2 use sprite 3 for the middle band; cards 3 and 4 use 2, and
                    // cards 5 and 6 use 5.
                    GetComponent<Image>().sprite = CardSprite[3];

                }
                else
                {
                    GetComponent<Image>().sprite = CardSprite[6];

                }
                break;

            case "Card2":
                var card2 = PlayerPrefs.GetInt("card2", 0);
                if (card2 > 4)
                {
                    GetComponent<Image>().sprite = CardSprite[0];

                }
                else if (card2 > 3)
                {
                    GetComponent<Image>().sprite = CardSprite[3];

                }
                else
                {
                    GetComponent<Image>().sprite = CardSprite[6];

                }
                break;

            case "Card3":
                var card3 = PlayerPrefs.GetInt("card3", 0);
                if (card3 > 4)
                {
                    GetComponent<Image>().sprite = CardSprite[0];

                }
                else if (card3 > 3)
                {
                    GetComponent<Image>().sprite = CardSprite[2];

                }
                else
                {
                    GetComponent<Image>().sprite = CardSprite[6];

                }
                break;

            case "Card4":
                var card4 = PlayerPrefs.GetInt("card4", 0);
                if (card4 > 4)
                {
                    GetComponent<Image>().sprite = CardSprite[0];

                }
                else if (card4 > 3)
                {
                    GetComponent<Image>().sprite = CardSprite[2];

                }
                else
                {
                    GetComponent<Image>().sprite = CardSprite[6];

                }
                break;
            case "Card5":
                var card5 = PlayerPrefs.GetInt("card5", 0);
                if (card5 > 4)
                {
                    GetComponent<Image>().sprite = CardSprite[0];

                }
                else if (card5 > 3)
                {
                    GetComponent<Image>().sprite = CardSprite[5];

                }
                else
                {
                    GetComponent<Image>().sprite = CardSprite[6];

                }
                break;
            case "Card6":
                var card6 = PlayerPrefs.GetInt("card6", 0);
                if (card6 > 4)
                {
                    GetComponent<Image>().sprite = CardSprite[0];

                }
                else if (card6 > 3)
                {
                    GetComponent<Image>().sprite = CardSprite[5];

                }
                else
                {
                    GetComponent<Image>().sprite = CardSprite[6];

                }
                break;
            case "Card7":
                // From card 7 on, the sprite ignores saved data.
                GetComponent<Image>().sprite = CardSprite[6];
                break;
            case "Card8":
                GetComponent<Image>().sprite = CardSprite[6];
                break;
            case "Card9":
                // Cards 9, 10, 11, 14, 15 and 17 get sprites 2, 3, 4, 5, 1 and 4. Cards 7, 8, 12,
                // 13, 16 and 18 to 21 all get 6.
                GetComponent<Image>().sprite = CardSprite[2];
                break;
            case "Card10":
                GetComponent<Image>().sprite = CardSprite[3];
                break;
            case "Card11":
                GetComponent<Image>().sprite = CardSprite[4];
                break;
            case "Card12":
                GetComponent<Image>().sprite = CardSprite[6];
                break;
            case "Card13":
                GetComponent<Image>().sprite = CardSprite[6];
                break;
            case "Card14":
                GetComponent<Image>().sprite = CardSprite[5];
                break;
            case "Card15":
                GetComponent<Image>().sprite = CardSprite[1];
                break;
            case "Card16":
                GetComponent<Image>().sprite = CardSprite[6];
                break;
            case "Card17":
                GetComponent<Image>().sprite = CardSprite[4];
                break;
            case "Card18":
                GetComponent<Image>().sprite = CardSprite[6];
                break;
            case "Card19":
                GetComponent<Image>().sprite = CardSprite[6];
                break;
            case "Card20":
                GetComponent<Image>().sprite = CardSprite[6];
                break;
            case "Card21":
                GetComponent<Image>().sprite = CardSprite[6];
                break;

        }


    }
}
