using UnityEngine;

public class CardCameraController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        ///スマホプレイキャプチャ　2400 x 1080 2.09	1.85
        ///ゲームビュー 1280 X 800	1.6
        ///スマホ				　 2280 x 1080 2.09
        // The width of our view.
        int width = Screen.width;
        // The height of our view.
        int height = Screen.height;
        // Convert the two to floats then divide.
        float aspect = (float)width / (float)height;

        Debug.Log("screen size" + width + " x " + height + " aspect:" + aspect);

        //スマホ画面が高すぎると動作が悪いので指定
        var cameraSize = aspect < 1.35f ? 0.72f : ((aspect < 1.55f) ? 0.65f : 0.6f);

        Debug.Log("camerasize:" + cameraSize);
        // Needs a Camera on this same object, and the size is set only once in Start.
        GetComponent<Camera>().orthographicSize = cameraSize;

    }

    // Update is called once per frame
    void Update()
    {

    }
}
