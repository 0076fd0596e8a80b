/*
 * Emits one tap particle at the pointer's world position for each left click and each newly begun
 * first touch. Both branches read Input.mousePosition. Adding half the camera's forward vector
 * supplies the z depth that ScreenToWorldPoint uses, which is 0.5 when the camera faces along
 * world z.
 */
using UnityEngine;

public class MouseTouch : MonoBehaviour {
	[SerializeField]
	private ParticleSystem tapEffect;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			Vector3 pos = Input.mousePosition;
			Vector3 hitPos = Camera.main.ScreenToWorldPoint (pos + (Camera.main.transform.forward * 0.5f));
			tapEffect.transform.position = hitPos;
			tapEffect.Emit (1);
		}
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch (0);

			if (touch.phase == TouchPhase.Began) {
				Vector3 pos = Input.mousePosition;
				Vector3 hitPos = Camera.main.ScreenToWorldPoint (pos + (Camera.main.transform.forward * 0.5f));
				tapEffect.transform.position = hitPos;
				tapEffect.Emit (1);
			}
		}
	}
}
