/*
 * A click spawns the NowLoading prefab at (0, 1, -9.5) and passes it the scene name set in
 * nextscene; isNowLoading stops repeated clicks from spawning another.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadNextScene : MonoBehaviour
{
    public GameObject NowLoading;
    bool isNowLoading;
    //遷移したいシーンの名前
    public string nextscene = string.Empty;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    //ナウローディングシーンに移行
    private void OnMouseDown()
    {
        // OnMouseDown fires only when this object has a collider.
        if (!isNowLoading)
        {
            GameObject NowLoad = Instantiate(NowLoading, new Vector3(0f, 1f, -9.5f), Quaternion.identity);
            NowLoad.GetComponent<NowLoading>().nextscene = nextscene;
            isNowLoading = true;
        }
    }
}
