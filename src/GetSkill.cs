/*
 * Creates, on start, one copy of the Card prefab for each of the 21 card numbers whose saved value
 * exceeds 2. Each copy is named Card<number> and given that card's sprite under this object's
 * parent. All copies start at the same local point. Skill and longTouch compare against these
 * names.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GetSkill : MonoBehaviour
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

            //スキル枚数低いのは削除
            CardSet[i - 1] = PlayerPrefs.GetInt("card" + i, 0);
            Debug.Log("CardSet" + i + "card no." + CardSet[i - 1]);
            // Uses the same threshold as GetCard: picked cards stored as 3 or 5 are shown, and
            // unsaved ones reading 0 are skipped.
            if (CardSet[i - 1] > 2)
            {

                // Every copy starts at the origin, which becomes local to the parent once
                // SetParent runs with worldPositionStays false.
                tmp[i - 1] = Instantiate(Card, new Vector3(0f, 0f, 0), Quaternion.identity);

                tmp[i - 1].name = "Card" + (i);
                tmp[i - 1].GetComponent<Image>().sprite = CardSprite[i - 1];
                tmp[i - 1].transform.SetParent(this.transform.parent, false);
                tmp[i - 1].transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }
    }

    void ReadCardSave()
    {

        // Only logs card1 to card18; nothing read here affects Get.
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

        // Only raises a stored value and never lowers it.
        if (a < r)
        {
            PlayerPrefs.SetInt("card" + n, r);
            PlayerPrefs.Save();
        }

    }



}
