/*
 * Spawns a loading overlay that carries the target scene name, at most once per component;
 * starting a new game first wipes every saved PlayerPrefs key.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ButtonCtrl : MonoBehaviour {
	
	public GameObject NowLoading;
	private bool isNowLoading;
	public string nextscene = "";
	
	void Start () {
	
	}
	
	void Update () {
	
	}

	public void OnClick () {
		// This guard stops repeated clicks from spawning extra overlays.
		if (!isNowLoading) {
			GameObject obj = Instantiate (NowLoading, new Vector3 (0, 1, -9.5f), Quaternion.identity);
			obj.GetComponent<NowLoading>().nextscene = nextscene;
			isNowLoading = true;
		}
	}


	public void StartNewGame () {
		PlayerPrefs.DeleteAll();

		OnClick ();
	}

	
	//デバッグ用
	public void AllDataforDebug(){
		// Sets keys card1 to card21 to 4, which is above the lineup's display threshold of 2.
		for (int i = 1; i < 22; i++) {
			PlayerPrefs.SetInt("card"+i,4);
		}
		PlayerPrefs.SetInt ("maxstory", 15);
		PlayerPrefs.Save ();
	}

}
