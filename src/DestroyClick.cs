using UnityEngine;
using UnityEngine.SceneManagement;

public class DestroyClick : MonoBehaviour
{
    public string ObjectName;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //  クリックされた時の処理
    private void OnMouseDown()
    {

        // Destroys whatever object has the name ObjectName; Find returns null when nothing
        // matches.
        GameObject darkPanel = GameObject.Find(ObjectName);
        Destroy(darkPanel);


    }


}
