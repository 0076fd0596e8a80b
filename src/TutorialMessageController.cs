/*
 * Steps through the tutorial message sprites on each click of this object, but only while
 * FirstCardManager.GameState is TutorialMessage. Each click hides the message box and destroys the
 * boss, then shows the next sprite. Steps 1 to 3 hand control to the matching card-pick state.
 * Step 4 shows the box again, and step 5 saves "mainstory" as 1 and spawns a NowLoading object
 * carrying nextscene.
 */
using UnityEngine;

public class TutorialMessageController : MonoBehaviour 
{
	private int spritenum;
	public Sprite[] MessageSprite = new Sprite[13];
	public GameObject NowLoading;
	private bool isNowLoading;
	public GameObject TutorialBoss;
	public string nextscene = string.Empty;
	private Vector3 posBoss = new Vector3(0.5f, 0.8f, -9.2f);
	// Use this for initialization
	void Start () 
	{
		spritenum = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
	/// <summary>
	/// Unity calls OnMouseDown only if this object has a collider.
	/// </summary>
	void OnMouseDown()
	{
		GameObject tmp;
		switch (FirstCardManager.GameState) {
		case FirstCardManager.TutorialMessage:
			TutorialMessageHide ();
			spritenum++;
			// spritenum is raised before indexing, so sprite 0 is the one on screen before the
			// first click.
			gameObject.GetComponent<SpriteRenderer>().sprite = MessageSprite[spritenum];
			if (spritenum == 1) {
				FirstCardManager.GameState = FirstCardManager.PickFirstCard;
				break;
			}
			if (spritenum == 2) {
				FirstCardManager.GameState = FirstCardManager.PickSecondCard;
				break;
			}
			if (spritenum == 3) {
				FirstCardManager.GameState = FirstCardManager.PickThirdCard;
				break;
			} 
			if (spritenum == 4) {
				TutorialMessageShow ();
				break;
			} 
			if (spritenum == 5) {
				PlayerPrefs.SetInt ("mainstory", 1);
				PlayerPrefs.Save ();
				if (!isNowLoading) {
					tmp = Instantiate (NowLoading, new Vector3 (0f, 1f, -9.5f), Quaternion.identity);
					tmp.GetComponent<NowLoading> ().nextscene = nextscene;
					isNowLoading = true;
				}
				break;
			}	
			break;
		default:
			break;
		}
	}
	private void TutorialMessageHide()
	{
		GameObject messagebox = GameObject.Find("TutorialMessage");
		Vector3 position = messagebox.transform.position;
		// Adding 50 undoes the 50-unit drop made by TutorialMessageShow here and in
		// FirstCardManager.
		position.y = position.y + 50f;
		messagebox.transform.position = position;
		messagebox = GameObject.Find ("TutorialBoss");
		Destroy (messagebox);
	}
	private void TutorialMessageShow()
	{
		GameObject messagebox = GameObject.Find("TutorialMessage");
		Vector3 position = messagebox.transform.position;
		position.y = position.y - 50f;
		messagebox.transform.position = position;
		messagebox = Instantiate (TutorialBoss, posBoss, Quaternion.identity);
		messagebox.name = "TutorialBoss";
	}

}
