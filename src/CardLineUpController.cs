/*
 * Builds a horizontal row of cards from saved counts, spawning only cards with a count above 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardLineUpController : MonoBehaviour {
	public GameObject Card;
	public Sprite[] cardsprite = new Sprite[21];

	private int[] carddata = new int[21];
	

	
	void Start () {
		ReadCardData ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	private void ReadCardData(){
		float x = 0;
		// Keys card1 to card21 map to array indices 0 to 20.
		for (int i = 1; i < 22; i++) {
			carddata[i-1] = PlayerPrefs.GetInt("card"+i,0);
			
			if(carddata[i-1] > 2){
				GameObject obj = Instantiate (Card, new Vector3 (0, 0, 0), Quaternion.identity);
				obj.transform.SetParent (this.transform);
				obj.GetComponent<Image> ().sprite = cardsprite [i-1];
				obj.transform.localPosition = new Vector3 (x, 0, 0);
				// The offset advances only for cards that are shown, so skipped cards leave no
				// gaps.
				x += 320f;
				obj.transform.localScale = new Vector3(1f,1f,1f);
				// The name "CardN" is how the deck scripts find this card by path.
				obj.name = "Card"+i;
				obj.GetComponent<CardController>().CardNum = i;
			}

		}
	}
}
