/*
 * Keeps this UI element above its siblings every frame and publishes its RectTransform through a
 * static field. A single click moves it to local position (999, 999).
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BigUpDragCard : MonoBehaviour, IPointerClickHandler
{

    /// <summary>
    /// Overwritten every frame by each active instance's Update, so it holds whichever instance ran
    /// last.
    /// </summary>
    public static RectTransform obj;
    // Update is called once per frame
    void Update()
    {

        obj = GetComponent<RectTransform>();
        obj.SetAsLastSibling();
    }

    //CLICKカード
    public void OnPointerClick(PointerEventData eventData)
    {
        GetComponent<RectTransform>().SetAsLastSibling();
        if (eventData.clickCount == 1)
        {
            Debug.Log("XXXXXXXXXXXXXXXX");
            GetComponent<RectTransform>().transform.localPosition = new Vector3(999f, 999f, 0f);
        }


    }
}
