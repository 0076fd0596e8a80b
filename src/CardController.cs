/*
 * Drives one card in the collection list: it shows its deck slot badge, times presses, and on a
 * short press assigns itself to the deck slot that DeckEditController has selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardController : MonoBehaviour {
	//カードが入っているか
	public bool isInDeck;
	public int DeckNum;
	
	public int CardNum;

	//シャドウ
	GameObject Shadow;
	//デッキ番号
	GameObject DeckNumObj;
	//デッキ編集
	GameObject DeckEditObj;

	//ロングプレス
	float timer;
	private float longpressedtime = 0.5f;
	private bool mousedown;


	
	void Start () {
		Shadow = this.gameObject.transform.FindChild ("Shadow").gameObject;
		DeckNumObj = this.gameObject.transform.FindChild ("DeckNum").gameObject;
		DeckEditObj = GameObject.Find("/DeckEdit");
	}
	
	// Update is called once per frame
	void Update () {
		if (isInDeck) {
			Shadow.SetActive (true);
			DeckNumObj.SetActive (true);
			// Slots are zero-based, so slot 0 displays as "1".
			DeckNumObj.GetComponent<Text> ().text = (DeckNum + 1).ToString ();
		} else {
			Shadow.SetActive (false);
			DeckNumObj.SetActive (false);
		}
		
		if(mousedown){
			timer += Time.deltaTime;
			if(timer > longpressedtime){
				Debug.Log("LongPressed");
			}
		}
		
	}
	
	public void PointerDown(){
		mousedown = true;
		// Passes this card's number to the long-press handler so that it knows which card was
		// pressed.
		GameObject CardLongPressObj = GameObject.Find("/CardLongPress");
		CardLongPressObj.GetComponent<CardLongPressController> ().CardNum = CardNum;
	}
	
	public void PointerUp(){
		mousedown = false;
		
		// A press that lasts 0.5 s or less counts as a click; the timer resets either way.
		if(timer > longpressedtime){
			
		}else{
			CardClicked ();
		}
		
		timer = 0;
	}
	
	public void CardClicked(){
		// A click acts only when the card is not already in the deck and a slot is selected.
		if (!isInDeck && DeckEditObj.GetComponent<DeckEditController>().isSelected) {
			DeckEditObj.GetComponent<DeckEditController>().SetDeck(CardNum);
			isInDeck = true;
		
			// SetDeck leaves selectedDeckNum unchanged, so this reads the slot that was just
			// filled.
			DeckNum = DeckEditObj.GetComponent<DeckEditController>().selectedDeckNum;
		}
	}
}
