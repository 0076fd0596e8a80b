/*
 * Plays a timed credit sequence: two sprites fade in and out as an 8-second countdown passes
 * through fixed bands, and then a loading overlay is spawned once.
 */
using UnityEngine;

public class StaffCredit : MonoBehaviour {
	private float Timer = 8f;
	private float Alpha;
	public Sprite[] CreditSprite = new Sprite[2];
	public GameObject NowLoading;
	private bool isNowLoading;
	public string nextscene = "";

	// Use this for initialization
	void Start () {
		this.GetComponent<SpriteRenderer>().sprite = CreditSprite[0];
		// Alpha starts at 0, so the first sprite begins invisible.
		this.GetComponent<SpriteRenderer>().color = new Color (1, 1, 1, Alpha);
	}
	
	// Update is called once per frame
	void Update () {
		// Bands as Timer falls: 8 to 5 fades the first sprite in, 5 to 4 fades it out, 4 to 2
		// fades the second sprite in, 2 to 1 holds, and 1 to 0 fades out.
		Timer -= Time.deltaTime;
		
		if (Timer < 0f) {
			if (!isNowLoading) {
				GameObject obj = Instantiate (NowLoading, new Vector3 (0, 1, -9.5f), Quaternion.identity);
				obj.GetComponent<NowLoading>().nextscene = nextscene;
				isNowLoading = true;
			}
		} else if (Timer < 1f) {
			// Steps are 0.03 per frame, not per second; at 60 fps that is 1.8 per second, so a
			// full fade takes about 0.56 s.
			Alpha -= 0.03f;
			if (Alpha < 0) {
				Alpha = 0;
			}
			this.GetComponent<SpriteRenderer>().color = new Color (1, 1, 1, Alpha);
		}else if (Timer < 2f) {
			
		} else if (Timer < 4f) {
			Alpha += 0.03f;
			if (Alpha > 1) {
				Alpha = 1;
			}
			this.GetComponent<SpriteRenderer>().color = new Color (1, 1, 1, Alpha);
			this.GetComponent<SpriteRenderer>().sprite = CreditSprite [1];
		} else if (Timer < 5f) {
			Alpha -= 0.03f;
			if (Alpha < 0) {
				Alpha = 0;
			}
			this.GetComponent<SpriteRenderer>().color = new Color (1, 1, 1, Alpha);
		} else if (Timer < 8f) {
			Alpha += 0.03f;
			if (Alpha > 1) {
				Alpha = 1;
			}
			this.GetComponent<SpriteRenderer>().color = new Color (1, 1, 1, Alpha);
		}
	}
}
