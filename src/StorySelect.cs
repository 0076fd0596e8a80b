/*
 * Picks a scene from saved progress at startup; missing keys read as 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StorySelect : MonoBehaviour {

	
	void Start () {
		int firstcard = 0;
		int secondcard = 0;
		int thirdcard = 0;
		int mainstory = 0;
		int substory = 0;
		
		firstcard = PlayerPrefs.GetInt ("firstcard");
		secondcard = PlayerPrefs.GetInt ("secondcard");
		thirdcard = PlayerPrefs.GetInt ("thirdcard");
		mainstory = PlayerPrefs.GetInt ("mainstory");
		substory = PlayerPrefs.GetInt ("substory");
		
		// Any positive card key goes to StorySystem; otherwise a positive substory goes to Battle.
		if (firstcard > 0) {
			SceneManager.LoadScene ("StorySystem");
		} else if (secondcard > 0) {
			SceneManager.LoadScene ("StorySystem");
		} else if (thirdcard > 0) {
			SceneManager.LoadScene ("StorySystem");
		} else if (substory > 0) {
			SceneManager.LoadScene ("Battle");
		} else {
                // Writes back the value that was read, so mainstory holds 0 if it was absent.
                PlayerPrefs.SetInt ("mainstory", mainstory);
                SceneManager.LoadScene ("StorySystem");
		}
        
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
}
