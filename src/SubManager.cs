/*
 * Builds a 3-by-6 grid of substory buttons, one for each card whose PlayerPrefs count is above 0.
 * It also logs the counts of cards 1 to 18. The buttons get StoryNum 101 to 118, which
 * IdentifyButton turns into substory numbers 1 to 18.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class SubManager : MonoBehaviour
{
    public GameObject Button;
    public int buttonMaxNum;
    private GameObject[] tmp = new GameObject[21];
     
     public Sprite[] ButtonSprite = new Sprite[21];
     public string nextscene ="";
     int substorymaxnum = 18;

     void Start ()
     {
            SubQuestButton();
            ReadCardSave();
     }

    void Update ()
    {
    }

    void SubQuestButton()
    {
            int cnt = 0;
            for (int i = 0; i < 3; i++) 
            {
                 for (int j = 0; j < 6; j++) 
                 {
                    if(cnt<=substorymaxnum && PlayerPrefs.GetInt("card"+(cnt+1),0) >0)
                    { 
                        // Example: cnt 7 is row 1, column 1, placed at (-4.5, 0); it reads key
                        // card8 and gets StoryNum 108.
                        tmp[cnt] = Instantiate(Button,new Vector3(-7.5f + (3 * j), 3-3*i, 0f),Quaternion.identity);
                        tmp[cnt].transform.localScale = new Vector3(0.8f,0.8f,0.8f);
                        tmp[cnt].GetComponent<SpriteRenderer>().sprite = ButtonSprite[cnt];
                        tmp[cnt].GetComponent<IdentifyButton>().StoryNum = 100+(cnt+1);
                    }
                    // cnt advances for every cell, so a missing card leaves its grid slot empty
                    // instead of shifting later buttons.
                    cnt++;
                 }
            }
      }
      void ReadCardSave ()
      {
            // The counts are only logged here; nothing else in this class uses them.
            for (int i = 1; i < 19; i++) 
            {
                  int count = 0;
                  count = PlayerPrefs.GetInt("card" + i);
                  Debug.Log("card" + i + ":" + count);
            }
      }
}
