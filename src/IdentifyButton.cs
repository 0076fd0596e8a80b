/*
 * Handles a click on a story button. It records the chosen story in PlayerPrefs and spawns a
 * loading object that moves to the StorySystem scene. Story numbers above 100 are stored as a
 * substory index and the rest as a flashback index. ButtonManager and SubManager set StoryNum when
 * they create the buttons. The static ButtonNumber holds the number of the last button clicked and
 * is shared by all instances.
 */
using UnityEngine;

public class IdentifyButton : MonoBehaviour
{
      public const int PushButton0 = 0;
      public const int PushButton1 = 1;
      public const int PushButton2 = 2;
      public const int PushButton3 = 3;
      public const int PushButton4 = 4;
      public const int PushButton5 = 5;
      public const int PushButton6 = 6;
      public const int PushButton7 = 7;
      public const int PushButton8 = 8;
      public const int PushButton9 = 9;
      public const int PushButton10 = 10;
      public const int PushButton11 = 11;
      public const int PushButton12 = 12;
      /// <summary>
      /// 99 matches none of the PushButton constants until a button has been clicked.
      /// </summary>
      public static int ButtonNumber = 99;
      public static bool isMouseClicked;
      public int ButtonNum;
      public GameObject NowLoading;
      private bool isNowLoading;
      public int StoryNum;
      void Start () 
      {
        isMouseClicked = false;
      }

      // Update is called once per frame
      void Update () 
      {
        // isMouseClicked is static, so while it stays true every button runs the click handling
        // each frame.
        if(isMouseClicked)
          {
            OnMouseDown();  
          }
      }

      void OnMouseDown()
      {
            ButtonNumber = ButtonNum;  
            // Example: StoryNum 108 stores substory 8, and StoryNum 5 stores flashback 5.
            if(StoryNum>100)
            {
                PlayerPrefs.SetInt("substory",StoryNum-100);
            }
            else{
                PlayerPrefs.SetInt("flashback",StoryNum);
            }
            // The value is saved before the loading object starts, so the StorySystem scene can
            // read it after the load.
            PlayerPrefs.Save();
            // The flag belongs to each button, so repeated clicks on one button spawn only one
            // loading object.
            if(!isNowLoading)
            {
                  GameObject NowLoadingObj = Instantiate(this.NowLoading,new Vector3(0.0f,1.0f,-9.5f),Quaternion.identity);
                  NowLoadingObj.GetComponent<NowLoading>().nextscene = "StorySystem";
                  isNowLoading = true;
            }

            switch(ButtonNumber)
            {
                  case PushButton0:
                        break;
                  case PushButton1:
                        break;
                  case PushButton2:
                        break;
                  case PushButton3:
                        break;
                  case PushButton4:
                        break;
                  case PushButton5:
                        break;
                  case PushButton6:
                        break;
                  case PushButton7:
                        break;
                  case PushButton8:
                        break;
                  case PushButton9:
                        break;
                  case PushButton10:
                        break;
                  case PushButton11:
                        break;
                  case PushButton12:
                        break; 
            }
      }
}
