/*
 * Moves the scene object named "9ground" to one of eleven preset local positions, picked by a
 * place-name string. It also switches the render skybox between two materials. ChangeBG is the
 * only method that does anything; Start and Update are empty.
 */
using UnityEngine;

public class BGControl : MonoBehaviour 
{
	public Material skybox;
	public Material starskybox;
	/// <summary>
	/// ChangeBG picks the index into this array. Entry 6 is the only one that uses starskybox
	/// instead of skybox.
	/// </summary>
	Vector3[] pos = new Vector3[]{
		new Vector3(-130f,-5f,-422f),//mori
		new Vector3(-292f,-2f,-460f),//machi
		new Vector3(-440,-5f,-422f),//siro
		new Vector3(-85f,-5f,-210f),//haikyo
		new Vector3(-450f,-20f,-216f),//mizuumi
		new Vector3(-120f,-5f,-1f),//kusahara
		new Vector3(-90f,-5f,-1f),//yozora
		new Vector3(-459f,-5f,-70f),//hanabatake
		new Vector3(-288f,-5f,-216f),//doukutsu
		new Vector3(-30f,-6f,1f),//classroom
		new Vector3(-60f,-6.5f,1f),//michi
	};
	GameObject BackGround;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void ChangeBG(string str)
	{
		Debug.Log ("ChangeBG" + str);
		// An unrecognised name leaves this at 0, so it uses the first position with the ordinary
		// skybox.
		int screennum = 0;
		if (str == "森") {
			screennum = 0;
		} else if (str == "街") {
			screennum = 1;
		} else if (str == "城") {
			screennum = 2;
		}else if (str == "廃墟") {
			screennum = 3;
		}else if (str == "湖") {
			screennum = 4;
		}else if (str == "草原") {
			screennum = 5;
		}else if (str == "夜空") {
			screennum = 6;
		}else if (str =="花畑") {
			screennum = 7;
		}else if (str == "洞窟") {
			screennum = 8;
		}else if (str == "教室") {
			screennum = 9;
		}else if (str == "道") {
			screennum = 10;
		}

		if (screennum == 6) {
			RenderSettings.skybox = starskybox;
		} else {
			RenderSettings.skybox = skybox;
		}
		// The object is looked up on every call, so it must exist in the scene or the next line
		// throws.
		BackGround = GameObject.Find ("9ground");
		BackGround.transform.localPosition = pos [screennum];
	}
}
