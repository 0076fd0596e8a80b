/*
 * Runs a tutorial card-picking sequence as a state machine held in the static GameState, which
 * TutorialMessageController moves from TutorialMessage into each pick state. Each pick state
 * places cards, waits for the static isMouseClicked flag, then destroys the cards and returns to
 * TutorialMessage. The third pick goes to AllCardsPicked instead, which shows the saved deck for
 * about one second before returning. Start wipes the saved card, deck and story values in
 * PlayerPrefs and lays out the first six cards. firstCard and secondCard choose which pair of
 * cards the next pick offers.
 */
using UnityEngine;

public class FirstCardManager : MonoBehaviour 
{
	public GameObject Card;
	/// <summary>
	/// This class only ever sets it to false. A true value is what moves a pick state on.
	/// </summary>
	public static bool isMouseClicked;
	public const int PickFirstCard = 0;
	public const int PickSecondCard = 1;
	public const int PickThirdCard = 2;
	public const int AllCardsPicked = 3;
	/// <summary>
	/// Idle state: Update does nothing here, and the message controller advances only while this
	/// value holds.
	/// </summary>
	public const int TutorialMessage = 60;
	public Sprite[] CardSprite = new Sprite[6];
	public int cardmaxnum = 6;
	public static int firstCard;
	public static int secondCard;
	public static int thirdCard;
	/// <summary>
	/// Holds the cards on screen. The six-card layout fills slots 0 to 5, the pair layouts fill 0
	/// and 1, and ShowCard fills up to 0 to 4.
	/// </summary>
	private GameObject[] tmp = new GameObject[6];
	private bool isCardPlaced = false;
	private Vector3 posBoss = new Vector3(0.5f, 0.8f, -9.2f);
	public static bool isFirstCardPicked = false; 
	public static bool isSecondCardPicked = false;
	public static bool isThirdCardPicked = false;
	public GameObject TutorialBoss;

	/// <summary>
	/// Static so the message controller can read and set it. 99 matches no case until Start
	/// replaces it.
	/// </summary>
	public static int GameState = 99;
	void Start () 
	{
		ResetCardData ();
		isMouseClicked = false;
		// The first six cards are placed while the opening message is still showing. PickFirstCard
		// has no placement step, so it relies on these cards.
		GameState = TutorialMessage;
		PlaceFirstCard ();
		isCardPlaced = true;
	}
	private float timer;
	private bool setTimer;
	void Update()
	{
		// Counts down every frame in every state; only AllCardsPicked reads it.
		timer -= Time.deltaTime;
		switch (GameState) {
		case PickFirstCard:
			if (isMouseClicked) {
				GameState = TutorialMessage;
				TutorialMessageShow ();
				DestroyCard ();
				isMouseClicked = false;
				isCardPlaced = false;
			}
			break;
		case PickSecondCard:
			// isCardPlaced stops a new set from being placed on every frame while the state holds.
			if (isCardPlaced == false) {
				PlaceSecondCard ();
				isCardPlaced = true;
			}
			if (isMouseClicked) {
				GameState = TutorialMessage;
				TutorialMessageShow ();
				DestroyCard ();
				isMouseClicked = false;
				isCardPlaced = false;
			}
			break;
		case PickThirdCard:
			if (isCardPlaced == false) {
				PlaceThirdCard ();
				isCardPlaced = true;
			}
			if (isMouseClicked) {
				GameState = AllCardsPicked;
				DestroyCard ();
				isMouseClicked = false;
				isCardPlaced = false;
			}
			break;
		case AllCardsPicked:
			if (isCardPlaced == false) {
				ShowCard ();
				isCardPlaced = true;
			}
			// setTimer is never cleared, so the one-second wait is armed only on the first entry
			// into this state.
			if (!setTimer) {
				timer = 1f;
				setTimer = true;
			}
			if (timer < 0f) {
				GameState = TutorialMessage;
				TutorialMessageShow ();
			}
			break;
		case TutorialMessage:
			break;
		default:
			break;
		}
	}
	private void PlaceFirstCard()
	{
		// Lays out six cards in a 3×2 grid, column by column. i steps right by 0.5 from x -0.5,
		// and j steps down by 0.6 from y 1.3. For example, cnt 3 is i 1, j 1, placed at (0, 0.7).
		// Card numbers run from 1 to 6.
		int cnt = 0;

		for (int i = 0; i < 3; i++) {
			for (int j = 0; j < 2; j++) {
				tmp [cnt] = Instantiate (Card, new Vector3 (-0.5f + 0.5f * i, 1.3f - 0.6f * j, 0f), Quaternion.identity);
				tmp [cnt].name = "Card" + cnt;
				tmp [cnt].GetComponent<SpriteRenderer> ().sprite = CardSprite [cnt];
				tmp[cnt].GetComponent<CardClick>().SetCardNum(cnt+1);
				tmp [cnt].GetComponent<CardClick> ().SetisCardAlive (true);
				cnt++;
			}
		}
	}
	/// <summary>
	/// Offers the pair after the first pick's pair, wrapping around. A firstCard of 1 or 2 gives
	/// cards 3 and 4, 3 or 4 gives 5 and 6, and 5 or 6 gives 1 and 2. Any other value places
	/// nothing.
	/// </summary>
	private void PlaceSecondCard()
	{
		for (int i = 0; i < 2; i++) {
			if (firstCard == 1 || firstCard == 2) {
				tmp[i] = Instantiate(Card,new Vector3(-0.4f + 0.8f *i, 1f ,0f), Quaternion.identity);
				tmp [i].GetComponent<SpriteRenderer> ().sprite = CardSprite [2 + i];
				tmp[i].GetComponent<CardClick>().SetCardNum(2 + i+1);
				tmp [i].GetComponent<CardClick> ().SetisCardAlive (true);


			}
			if (firstCard == 3 || firstCard == 4) {
				tmp[i] = Instantiate(Card,new Vector3(-0.4f + 0.8f *i, 1f ,0f), Quaternion.identity);
				tmp [i].GetComponent<SpriteRenderer> ().sprite = CardSprite [4 + i];
				tmp[i].GetComponent<CardClick>().SetCardNum(4 + i+1);
				tmp [i].GetComponent<CardClick> ().SetisCardAlive (true);


			}
			if (firstCard == 5 || firstCard == 6) {
				tmp[i] = Instantiate(Card,new Vector3(-0.4f + 0.8f *i, 1f ,0f), Quaternion.identity);
				tmp [i].GetComponent<SpriteRenderer> ().sprite = CardSprite [0 + i];
				tmp[i].GetComponent<CardClick>().SetCardNum(0 + i+1);
				tmp [i].GetComponent<CardClick> ().SetisCardAlive (true);


			}
		}
	}

	/// <summary>
	/// Uses the same pairing rule as PlaceSecondCard, keyed on secondCard.
	/// </summary>
	private void PlaceThirdCard()
	{
		for (int i = 0; i < 2; i++) {
			if (secondCard == 1 || secondCard == 2) {
				tmp[i] = Instantiate(Card,new Vector3(-0.4f + 0.8f *i, 1f ,0f), Quaternion.identity);
				tmp [i].GetComponent<SpriteRenderer> ().sprite = CardSprite [2 + i];
				tmp[i].GetComponent<CardClick>().SetCardNum(2 + i+1);
				tmp [i].GetComponent<CardClick> ().SetisCardAlive (true);


			}
			if (secondCard == 3 || secondCard == 4) {
				tmp[i] = Instantiate(Card,new Vector3(-0.4f + 0.8f *i, 1f ,0f), Quaternion.identity);
				tmp [i].GetComponent<SpriteRenderer> ().sprite = CardSprite [4 + i];
				tmp[i].GetComponent<CardClick>().SetCardNum(4 + i+1);
				tmp [i].GetComponent<CardClick> ().SetisCardAlive (true);


			}
			if (secondCard == 5 || secondCard == 6) {
				tmp[i] = Instantiate(Card,new Vector3(-0.4f + 0.8f *i, 1f ,0f), Quaternion.identity);
				tmp [i].GetComponent<SpriteRenderer> ().sprite = CardSprite [0 + i];
				tmp[i].GetComponent<CardClick>().SetCardNum(0 + i+1);
				tmp [i].GetComponent<CardClick> ().SetisCardAlive (true);


			}
		}
	}
	private void DestroyCard()
	{
		// Walks all cardmaxnum slots, so it clears the six-card layout as well as the two-card
		// ones.
		for (int i = 0; i < cardmaxnum; i++) {
			Destroy (tmp [i]);
		}
	}
	private void ShowCard()
	{
		int i;
		int[] deck = new int[5];
		int[] nums = new int[5];
		Debug.Log ("ShowCard");
		for (i = 0;i < 5;i++) {
			// Reads the saved slots "deck0" to "deck4", where 0 means empty and places nothing.
			// For example, deck values 3,0,5,0,0 show card 3 at x -0.5 and card 5 at x 0.5. The
			// sprite index is the card number minus one.
			deck [i] = PlayerPrefs.GetInt ("deck" + i, 0);
			Debug.Log ("deck" + i + "card no." + deck [i]);
			nums [i] = PlayerPrefs.GetInt ("card"+deck [i], 0);
			if (deck [i] > 0) {
				tmp [i] = Instantiate (Card,new Vector3 (-0.5f + 0.5f*i, 1f , 0f), Quaternion.identity);
				tmp [i].GetComponent<SpriteRenderer> ().sprite = CardSprite [deck [i]-1];
				tmp[i].GetComponent<CardClick>().SetCardNum(deck [i]);
				tmp [i].name = "Card" + i;
				// Marked not alive, unlike the pick cards.
				tmp [i].GetComponent<CardClick> ().SetisCardAlive (false);
			}
		}
	}
	private void ResetCardData()
	{
		// Zeroes "card1" to "card21", "mainstory" and "deck0" to "deck4", then saves, so each run
		// of this scene starts from an empty collection.
		for (int i = 1; i <= 21; i++) {
			PlayerPrefs.SetInt ("card" + i, 0);
		}
		PlayerPrefs.SetInt ("mainstory", 0);
		for (int i = 0; i <= 4; i++) {
			PlayerPrefs.SetInt ("deck" + i, 0);
		}
		PlayerPrefs.Save ();
	}
	private void TutorialMessageShow()
	{
		// Shifts the message down 50 units and spawns the boss. TutorialMessageController reverses
		// this by shifting it back up and destroying the object by name, so the name must stay
		// "TutorialBoss".
		GameObject messagebox = GameObject.Find("TutorialMessage");
		Vector3 position = messagebox.transform.position;
		position.y = position.y - 50f;
		messagebox.transform.position = position;
		messagebox = Instantiate (TutorialBoss, posBoss, Quaternion.identity);
		messagebox.name = "TutorialBoss";
	}
}
