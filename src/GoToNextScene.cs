using UnityEngine;
using UnityEngine.SceneManagement;

public class GoToNextScene : MonoBehaviour {
	public string nextscene = "";
	
	void Start () {

	}
	
	void Update () {

	}

	/// <summary>
	/// Clicking this object's collider loads nextscene directly, without the loading overlay.
	/// </summary>
	void OnMouseDown(){
		Debug.Log ("GoButtonPushed");
		Debug.Log ("change to "+nextscene);
		SceneManager.LoadScene (nextscene);
	}
	
}
