/*
 * Confirms the skill shown by CardSkill's message. It finds the card object named Skill plus
 * DeckNum, clears its message flag and marks it selected, destroys its own root, then returns
 * GameState to card select, where that card's Update plays the cut-in.
 */
using UnityEngine;

public class OKClick : MonoBehaviour {

    public static int SkillNum = 0;
    public static int DeckNum;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    private void OnMouseDown()
    {
        GameObject Skill = GameObject.Find("Skill" + DeckNum);
        Skill.GetComponent<CardSkill>().SetSkillMessage(false);
        Skill.GetComponent<CardSkill>().SetSkillSelected(true);

        Debug.Log("OK:UseSkill:" + SkillNum);
       
        GameObject SkillMessage = transform.root.gameObject;
        Destroy(SkillMessage);

        BattleManager.GameState = BattleManager.BattleCardSelect;
    }
}
