/*
 * Manages one deck slot: on start it loads the slot's card from PlayerPrefs, marks that card as in
 * the deck in the list, and registers the value in DeckEditController.deck; clicks go through
 * DeckEditController, which tracks the selected slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeckController : MonoBehaviour {

	public int decknum;
	public int cardnum;
	public bool isSelected;

	//選択継続で使う
	GameObject IsSelectedObj;
	GameObject DeckNumObj;
	GameObject DeckEditObj;

	public Sprite[] cardsprite = new Sprite[21];

	void Start () {
		// A missing key reads as 0, which means an empty slot; card n uses sprite n-1.
		cardnum = PlayerPrefs.GetInt ("deck"+decknum);
		
		if (cardnum > 0) {
			this.GetComponent<Image> ().sprite = cardsprite [cardnum - 1];
		}

		if (cardnum > 0) {
			GameObject obj = GameObject.Find ("/Canvas/Scroll View/Viewport/Content/Card"+cardnum);
			// This step is skipped when that list card is not found.
			if (obj) {
				obj.GetComponent<CardController> ().isInDeck = true;
				obj.GetComponent<CardController> ().DeckNum = decknum;
			}
		}
		
		IsSelectedObj = this.gameObject.transform.FindChild ("IsSelected").gameObject;
		IsSelectedObj.SetActive (false);

		DeckNumObj = this.gameObject.transform.FindChild ("DeckNum").gameObject;
		DeckNumObj.GetComponent<Text> ().text = (decknum+1).ToString ();
		
		DeckEditObj = GameObject.Find("/DeckEdit");
		DeckEditObj.GetComponent<DeckEditController> ().deck [decknum] = cardnum;
	}
	
	void Update () {

	}

	/// <summary>
	/// Both branches notify DeckEditController, which decides from the previous slot whether
	/// selection toggles or moves.
	/// </summary>
	public void DeckClicked(){
		Debug.Log ("DeckClicked");
		if (isSelected) {
			isSelected = false;
			IsSelectedObj.SetActive(false);

			DeckEditObj.GetComponent<DeckEditController>().SetSelectDeckNum(decknum);
		} else {
			isSelected = true;
			IsSelectedObj.SetActive(true);

			DeckEditObj.GetComponent<DeckEditController>().SetSelectDeckNum(decknum);
		}
	}
	
	public void SetIsSelectedFalse(){
		isSelected = false;
		IsSelectedObj.SetActive(false);

	}
	
	public void SetCardNum(int num){
		cardnum = num;
		// A value of 0 keeps the previous sprite; the highlight is always cleared after an
		// assignment.
		if (cardnum > 0) {
			this.GetComponent<Image> ().sprite = cardsprite [cardnum - 1];
		}
		SetIsSelectedFalse ();
	}

}
