using UnityEngine;

public class BattleEndClick : MonoBehaviour {

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {
	
	}
    void OnMouseDown(){
        UnityEngine.Debug.Log("BattleEndClick:mouseclicked");
        BattleManager.GameState=BattleManager.BattleGoToNextScene;
    }
}
