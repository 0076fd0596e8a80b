/*
 * Tracks which card a press lands on and logs a long press when the pointer was dragged but ended
 * where it started.
 */
using UnityEngine;

public class CardLongPressController : MonoBehaviour {

	public int CardNum;
	
	private Vector3 downPos;
	private bool mousedrag;
	
	void Start () {
		
	}
	
	void Update () {

	}

	void OnMouseDown() {
		downPos = Input.mousePosition;
		Ray ray = Camera.main.ScreenPointToRay (downPos);
		
		// Raycasts up to 10 units through everything under the pointer; for example, a hit named
		// "Card12" sets CardNum to 12.
		RaycastHit[] hits = Physics.RaycastAll(ray, 10);
		foreach (RaycastHit hit in hits)
		{
			GameObject obj = hit.collider.gameObject;
			string objstr = obj.name;
			string tag = objstr.Length >= 4 ? objstr.Substring(0,4) : objstr;
			if(tag == "Card"){
				string tmp = objstr.Substring(4, objstr.Length - 4);
				int num;
				if(int.TryParse(tmp, out num)){
					CardNum = num;
				}
			}
			
		}
		
	}

	void OnMouseDrag(){
		mousedrag = true;
	}


	void OnMouseUp() {
		Vector3 upPos = Input.mousePosition;
		// The press must have produced a drag event and have moved less than 2 pixels.
		if (Vector3.Distance (upPos, downPos) < 2 && mousedrag) {
			Debug.Log("LongPressed:Card"+CardNum);
		}
		mousedrag = false;
	}

}
