using UnityEngine;
using UnityEngine.SceneManagement;

public class ContinueClick : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    /// <summary>
    /// Restarts the battle through the scene object named BattleManager; the game throws if it is
    /// missing.
    /// </summary>
    private void OnMouseDown()
    {

        Debug.Log("ContinueClick OnMouseDown ");
          GameObject BattleManager = GameObject.Find("BattleManager");
            BattleManager.GetComponent<BattleManager>().GameReset();
    }
}
