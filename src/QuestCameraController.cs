/*
 * Sets the orthographic camera size from the screen aspect ratio at startup.
 */
using UnityEngine;

public class QuestCameraController:MonoBehaviour{
    // Use this for initialization
    void Start () {

        int screenWidth = Screen.width;
        int screenHeight = Screen.height;
        float aspect = (float)screenWidth/(float)screenHeight;
        Debug.Log("screen size" + screenWidth + " x " + screenHeight+" aspect:"+aspect);
        float val;
        // Example: 4:3 (1.33) gets 7 and 16:9 (1.78) gets 6, so narrower screens see more height.
        val = aspect<1.35f?7:6;
        Debug.Log("camerasize:"+val);
        GetComponent<Camera>().orthographicSize = val;
    }
    
    // Update is called once per frame
    void Update () {

    }
}
