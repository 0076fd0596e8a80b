/*
 * Holds the five slot values and the current selection; SetDeck saves the card, refreshes the slot
 * display and frees the card it replaced.
 */
using UnityEngine;

public class DeckEditController : MonoBehaviour {
	//選んでいるデッキの番号
	public int selectedDeckNum;
	//カードを選んでいるかどうか
	public bool isSelected;
	//デッキ
	public int[] deck = new int[5];
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	//デッキにカードを設定する
	public void SetDeck(int cardnum){
		int num;
		GameObject obj;
		
		//設定する前のカード
		num = deck [selectedDeckNum];
		//デッキ情報を更新
		deck [selectedDeckNum] = cardnum;
		PlayerPrefs.SetInt ("deck" + selectedDeckNum, cardnum);
		PlayerPrefs.Save ();
		
		//デッキCanvasのカードを更新
		obj = GameObject.Find("/DeckCanvas/Deck"+selectedDeckNum);
		obj.GetComponent<DeckController> ().SetCardNum (cardnum);
		
		//Canvasの、元のカードのisInDeckを折る
		obj = GameObject.Find("/Canvas/Scroll View/Viewport/Content/Card" + num) ;
		// The old value is 0 for an empty slot, so the lookup for "Card0" is skipped when nothing
		// is found.
		if (obj) {
			obj.GetComponent<CardController> ().isInDeck = false;
		}
		
		isSelected = false;
	}
	
	public void SetSelectDeckNum(int num){
		int tmp;
		tmp = selectedDeckNum;
		selectedDeckNum = num;
		
		// Clicking the same slot toggles selection. If slot 2 is selected and slot 4 is clicked,
		// slot 2's highlight is cleared, selectedDeckNum becomes 4 and isSelected becomes true.
		if (tmp == selectedDeckNum) {
			if (isSelected) {
				isSelected = false;
			} else {
				isSelected = true;
			}
		} else {
			GameObject obj;
			obj = GameObject.Find ("/DeckCanvas/Deck" + tmp);
			obj.GetComponent<DeckController> ().SetIsSelectedFalse ();
			isSelected = true;
		}
		
	}
	
}
