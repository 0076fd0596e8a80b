/*
 * Handles clicks on the deck-edit screen according to the clicked object's name. Clicking Deck0 to
 * Deck4 moves the Select marker onto that slot and stores its 1-based number in the static Ban,
 * which ClickChange reads to choose the slot a picked card fills. Decision spawns the loading
 * prefab aimed at the Title scene, and DragCard0 is moved to local (999, 999).
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class ClickAction : MonoBehaviour, IPointerClickHandler
{
    public GameObject NowLoading;
    public GameObject Select;
    public GameObject DragCard;

    public static int Ban;
    // Use this for initialization
    void Start()
    {
        // Every instance's Start resets Ban, so the first slot is chosen on entering the screen,
        // and the marker waits at (-500, 100) until a slot is clicked.
        Ban = 1;
        DragCard = GameObject.Find("DragCard0");
        Select = GameObject.Find("SelectCard");
        Select.transform.localPosition = new Vector3(-500f, 100f, 0f);
    }
    //CLICKカード
    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.clickCount == 1)
        {
            Debug.Log(gameObject.name);
            // Each copy of this component receives only its own clicks, so the case is chosen by
            // the object it is attached to; other names do nothing.
            switch (gameObject.name)
            {
                case "Deck0":
                    Select.transform.localPosition = this.transform.localPosition;
                    Debug.Log("1Ban");
                    Ban = 1;
                    break;
                case "Deck1":
                    Select.transform.localPosition = this.transform.localPosition;
                    Debug.Log("2Ban");
                    Ban = 2;
                    break;
                case "Deck2":
                    Select.transform.localPosition = this.transform.localPosition;
                    Debug.Log("3Ban");
                    Ban = 3;
                    break;
                case "Deck3":
                    Select.transform.localPosition = this.transform.localPosition;
                    Debug.Log("4Ban");
                    Ban = 4;
                    break;
                case "Deck4":
                    Select.transform.localPosition = this.transform.localPosition;
                    Debug.Log("5Ban");
                    Ban = 5;
                    break;
                case "Decision":
                    GameObject NowLoad = Instantiate(NowLoading, new Vector3(0f, 1f, -9.5f), Quaternion.identity);
                    NowLoad.GetComponent<NowLoading>().nextscene = "Title";
                    break;
                case "DragCard0":
                    Debug.Log(gameObject.name);
                    DragCard.GetComponent<RectTransform>().transform.localPosition = new Vector3(999f, 999f, 0f);
                    break;
            }
        }
    }
}
