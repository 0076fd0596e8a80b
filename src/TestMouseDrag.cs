/*
 * Clicking resets the sprite to white; dragging subtracts white times deltaTime every frame, so
 * all channels, alpha included, drop about 1 per second.
 */
using UnityEngine;

public class TestMouseDrag : MonoBehaviour {

	private SpriteRenderer rend;
	private bool isMouseDrag;


	void Start () {
		rend = GetComponent<SpriteRenderer> ();
	}
	

	void Update () {
		Debug.Log ("isMouseDrag:" + isMouseDrag);
	}

	void OnMouseDown(){
		rend.color = Color.white;
	}
	void OnMouseDrag(){
		isMouseDrag = true;
		rend.color -= Color.white * Time.deltaTime;


	}





}
