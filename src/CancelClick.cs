using UnityEngine;

public class CancelClick : MonoBehaviour {
    public static int DeckNum=0;
    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnMouseDown() {
        //戻す
        BattleManager.GameState = BattleTutorialManager.BattleCardSelect;
        // DeckNum is a static field that ShowSkillMessage sets before this window can be clicked.
        GameObject CardSkill_obj = GameObject.Find("Skill" + DeckNum);
        CardSkill_obj.GetComponent<CardSkill>().SetSkillMessage(false);
        //ルートのオブジェクトを削除
        var window = this.transform.root.gameObject;
        Destroy(window);        
    }
}
