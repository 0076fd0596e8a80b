using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds no logic; Start and Update are both empty.
/// </summary>
public class BigCardOKClick : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
