/*
 * Moves a background object through eleven preset local positions, either with Return or by label
 * string, switches the skybox at index 6, and saves a screenshot at each Return step.
 */
using UnityEngine;

public class Test :MonoBehaviour {

	GameObject BackGround;
	public Material skybox;
	public Material starskybox;

	//配列は要素数11
	Vector3[] pos = new Vector3[11]{
		new Vector3(-130f,-5f,-422f),//アッシュフォレスト
		new Vector3(-292f,-2f,-460f),//カテドラル広場
		new Vector3(-440f,-5f,-422f),//大聖堂
		new Vector3(-85f,-5f,-210f),//水没都市
		new Vector3(-450f,-20f,-216f),//デニーズⅠ
		new Vector3(-120f,-5f,-1f),//コネリアの丘
		new Vector3(-90f,-5f,-1f),//高原
		new Vector3(-459f,-5f,-70f),//アロデⅠ
		new Vector3(-288f,-5f,-216f),//海岸
		new Vector3(-30f,-6f,1f),//廃坑
		new Vector3(-60f,-6.5f,1f),//コネリア
	};

	/// <summary>
	/// This is the Return-cycling index, separate from ChangeBG's local index.
	/// </summary>
	int i = 0;

	void Start () {
		BackGround = GameObject.Find ("9ground");
		RenderSettings.skybox = skybox;

		print (Application.persistentDataPath);
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.Return)) {
			i++;
			// Index 10 wraps to 0, so index 0 is captured only after a full cycle.
			if(i >= 11){
				i = 0;
			}

			if(i == 6){
				RenderSettings.skybox = starskybox;
			}else{
				RenderSettings.skybox = skybox;
			}

			BackGround.transform.localPosition = pos[i];

			// Supersize 4 renders the capture at four times the screen resolution; the first press
			// writes field1.png.
			Application.CaptureScreenshot("field"+i+".png", 4);

		}
	}

	//テスト用　ボタンから呼び出す
	public void ChangeBG(string str){


		Debug.Log ("ChangeBG"+str);
		// A label that matches none of the cases leaves the index at 0; the skybox resets unless
		// the label selects index 6.
		int i = 0;
		RenderSettings.skybox = skybox;

		if (str == "森") {
			i = 0;
		} else if (str == "街") {
			i = 1;
		} else if (str == "城") {
			i = 2;
		} else if (str == "廃墟") {
			i = 3;
		} else if (str == "湖") {
			i = 4;
		} else if (str == "草原") {
			i = 5;
		} else if (str == "夜空") {
			RenderSettings.skybox = starskybox;
			i = 6;
		} else if (str == "花畑") {
			i = 7;
		} else if (str == "洞窟") {
			i = 8;
		} else if (str == "教室") {
			i = 9;
		} else if (str == "道") {
			i = 10;
		}

		BackGround = GameObject.Find ("9ground");
		BackGround.transform.localPosition = pos [i];


	}

}
