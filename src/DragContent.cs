/*
 * Tracks how long a pointer stays down through PointerDown and PointerUp, and logs a long press
 * once the hold passes 0.5 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DragContent : MonoBehaviour
{

    private bool mousedown;
    private float timer;
    private float longpressedtime = 0.5f;


    void Update()
    {
        if (mousedown)
        {
            timer += Time.deltaTime;
            // Logs on every frame past the threshold, not just once, until PointerUp resets the
            // timer.
            if (timer > longpressedtime)
            {
                Debug.Log("LongPressed");
            }
        }
    }


    public void PointerDown()
    {
        mousedown = true;

        GameObject DragImage = GameObject.Find("/CardLongPress");

    }

    public void PointerUp()
    {
        mousedown = false;
        timer = 0;
    }


}
