/*
 * Shows an enlarged card view on a long press. PushDown and PushUp start and stop a timer, and
 * Update calls Move while the press lasts. Once the press passes 1.2 seconds, Move centers the
 * DragCard0 object, brings it to the front and gives it the detail sprite for this card.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

// 指定の時間以上を長押しした時に処理を行うスクリプト
public class longTouch : MonoBehaviour
{
    public GameObject DragCard;
    bool push;
    /// <summary>
    /// Static, so every longTouch instance shares the last RectTransform it brought to the front.
    /// </summary>
    public static RectTransform  obj;
    public float time;

    public Sprite[] CardDetail = new Sprite[21];

    void Start()
    {
        // Looked up by name once at start; Move depends on this reference.
        DragCard = GameObject.Find("DragCard0");


    }

    public void PushDown()
    {
        time = 0;
        push = true;
    }


  
    public void PushUp()
    {
        time = 0;
        push = false;

    }

    void Update()
    {
      if(  push)
        Move();
        

    }

    public void Move()
    {
        time += Time.deltaTime;
        // time is not reset after the threshold, so this block runs every frame until PushUp.
        if (time > 1.2f)
        {
            obj = DragCard.GetComponent<RectTransform>();
            obj.SetAsLastSibling();
            Debug.Log("Push");

            // A zero local position puts the card at its parent's origin.
            DragCard.GetComponent<RectTransform>().transform.localPosition = new Vector3(0, 0, 0);


            for(int i = 1; i <= 21; i++)
            {

                // Matches this object's name, Card1 to Card21, as set by GetCard. CardDetail is
                // indexed by card number minus one.
                if(this.gameObject.name == "Card" + i)
                {
                    DragCard.GetComponent<Image>().sprite = CardDetail[i - 1];
                    Debug.Log(CardDetail[i - 1]);
                }
            }


        }


    }







}
