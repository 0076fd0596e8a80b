/*
 * Builds the card collection view on start. For each of the 21 card numbers whose saved value
 * exceeds 2, it creates a copy of the Card prefab with that card's sprite, laid out in a row under
 * this object's parent. ReadCardSave only logs saved values.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GetCard : MonoBehaviour
{

    bool isDeckRead;
    [SerializeField]
    static int CardMax = 21;
    int[] CardSet = new int[21];
    int[] rare = new int[21];
    public GameObject Card;
    GameObject[] tmp = new GameObject[21];
    public Sprite[] CardSprite = new Sprite[21];

    // Start is called before the first frame update
    void Start()
    {
        ReadCardSave();
        if (!isDeckRead)
        {
            Get();
        }
    }


    void Get()
    {

        for (int i = 1; i <= CardMax; i++)
        {
            CardSet[i - 1] = PlayerPrefs.GetInt("card" + i, 0);
            Debug.Log("CardSet" + i + "card no." + CardSet[i - 1]);
            // CardClick saves 3 or 5 for picked cards, so every picked card passes this test;
            // unsaved cards read 0 and are skipped.
            if (CardSet[i - 1] > 2)
            {

                // x grows by 200 per card: card 1 sits at 100, card 2 at 300 and card 21 at 4100,
                // all at y = 125.
                tmp[i - 1] = Instantiate(Card, new Vector3(-100f + 200 * (i), 125, 0), Quaternion.identity);

                // Skill and longTouch compare against this Card<number> name.
                tmp[i - 1].name = "Card" + (i);
                tmp[i - 1].GetComponent<Image>().sprite = CardSprite[i - 1];
                // worldPositionStays false makes the coordinates above local to the new parent.
                tmp[i - 1].transform.SetParent(this.transform.parent, false);
                tmp[i - 1].transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }
    }

    void ReadCardSave()
    {

        // Covers card1 to card18 only. GetInt without a default gives 0 for a missing key.
        for (int i = 1; i < 19; i++)
        {
            int r = 0;
            r = PlayerPrefs.GetInt("card" + i);
            Debug.Log("card" + i + ":" + r);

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



}
