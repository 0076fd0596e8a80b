/*
 * Spawns one quest button per unlocked story when the scene starts, reading the highest unlocked
 * story number from PlayerPrefs. Story numbers start at 3, and story n uses slot n-3 of the
 * position, sprite and collider-offset tables. Each button's IdentifyButton receives the story
 * number and handles the click.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ButtonManager : MonoBehaviour
{
      public GameObject Button;
      public int buttonMaxNum;
      private GameObject tmp;
      /// <summary>
      /// Collider offsets per slot move each button's click area away from its sprite centre; the
      /// index matches pos and ButtonSprite.
      /// </summary>
      Vector2[] offset = new Vector2[]
      {
            new Vector2(0.0f,0.0f),//offset0
            new Vector2(0.5f,0.0f),
            new Vector2(0.5f,0.0f),
            new Vector2(0.5f,0.0f),
            new Vector2(0.5f,0.0f),//offset4
            new Vector2(-0.4f,-0.4f),
            new Vector2(-0.5f,0.0f),
            new Vector2(-0.5f,0.0f),
            new Vector2(-0.5f,0.0f),
            new Vector2(0.5f,0.0f),//offset9
            new Vector2(0.5f,0.0f),
            new Vector2(0.5f,0.0f),
            new Vector2(0.5f,0.0f),//offset12
      };
      
      /// <summary>
      /// Fixed world positions per slot; the z value also rises by one with each slot.
      /// </summary>
      Vector3[] pos = new Vector3[]
      {
            new Vector3 (-7.5f, 4.6f, 1f),
            new Vector3 (-5.5f, 4.1f, 2f),
            new Vector3 (-2.0f, 4.9f, 3f),
            new Vector3 (1.2f, 4.5f, 4f),
            new Vector3 (4.5f, 3.8f, 5f),
            new Vector3 (3.9f, 2.2f, 6f),
            new Vector3 (1.1f, 1.0f, 7f),
            new Vector3 (-2f, 0f, 8f),
            new Vector3 (-4.8f, -1.35f, 9f),
            new Vector3 (-3.4f, -2.8f, 10f),
            new Vector3 (-0.1f, -2.3f, 11f),
            new Vector3 (3.1f, -1.75f, 12f),
            new Vector3 (6.4f, -2.8f, 13f),
      };
      public Sprite[] ButtonSprite = new Sprite[13];
      public string nextscene = "";
      void Start ()
      {
            QuestButton();
            // Clears a static click flag on FirstCardManager each time this scene opens.
            FirstCardManager.isMouseClicked = false;
      }

      void Update ()
      {
      }
      
      void QuestButton()
      {
            // A missing key reads as 0, so no buttons are made.
            int maxstory = PlayerPrefs.GetInt("maxstory");
            int storynum = 3;
            Debug.Log(maxstory);
            // Example: maxstory 5 runs i from 0 to 2 with storynum 3, 4 and 5, which places three
            // buttons in slots 0 to 2; a maxstory below 3 makes no button.
            for (int i = 0; i <= maxstory-3; i++) 
            {
                if(storynum<=maxstory)
                {
                    tmp = Instantiate(Button,pos[storynum-3],Quaternion.identity);
                    tmp.GetComponent<SpriteRenderer>().sprite = ButtonSprite[storynum-3];
                    tmp.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
                    tmp.GetComponent<BoxCollider2D>().offset = offset[storynum-3];
                    tmp.GetComponent<IdentifyButton>().StoryNum = storynum;
                }
                storynum++;
            }
      }
}
