/*
 * Loads the scene named in nextscene in the background and shows progress text and a bar. It
 * switches to that scene only after the bar is full and one more second has passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class NowLoading : MonoBehaviour {
	public Text loadingText;
	public Image loadingBar;
	public string nextscene;

	// Use this for initialization
	void Start () {
		StartCoroutine ("LoadScene");
	}
	
	// Update is called once per frame
	void Update () {

	}

	private IEnumerator LoadScene () {
		int displayProgress = 0;

		Debug.Log ("LoadScene");
		AsyncOperation op = SceneManager.LoadSceneAsync (nextscene);
		// While activation is held back, Unity stops progress at 0.9, so the loop waits for that
		// value.
		op.allowSceneActivation = false;
		while (op.progress < 0.9f) {
			Debug.Log (op.progress);
			loadingText.text = "Now Loading";

			// The dot count goes 1 to 10 and then back to 0, one step per frame.
			displayProgress++;
			if (displayProgress > 10) {
				displayProgress = 0;
			}
			for(int i = 0; i < displayProgress; i++){
				loadingText.text += ".";
			}
			loadingBar.fillAmount = op.progress;
			yield return new WaitForEndOfFrame ();
		}

		Debug.Log ("Scene Loaded");
		loadingBar.fillAmount = 1.0f;
		yield return new WaitForSeconds (1f);
		op.allowSceneActivation = true;
	}
}
