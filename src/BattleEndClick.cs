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
        // Writes 9 directly. None of BattleCardClick's named states holds 9.
        BattleManager.GameState=9;
    }
}
