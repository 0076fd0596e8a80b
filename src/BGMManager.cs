/*
 * Plays one of five background tracks on this object's AudioSource: SelectBGM stops the current
 * track, turns a name into a clip index and starts that clip.
 */
using UnityEngine;

public class BGMManager : MonoBehaviour {
      public static bool created = false;
	  AudioSource audiosource;
	  public AudioClip[] Bgm = new AudioClip[5];
	// Use this for initialization
	void Start () {
      audiosource = GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
	 }

      public void BGMPlay()
      {
            audiosource.Play();
      }

	public void BGMStop()
      {
            if (audiosource != null)
            {
                  audiosource.Stop();
            }
      }

	public void SelectBGM(string str)
	{
		Debug.Log ("SelectBGM" + str);
		BGMStop ();
		// Any name other than the five below leaves index 0, so an unknown name plays the first
		// clip.
		int num = 0;
		if (str == "ぴこぴこ") {
			num = 0;
		} else if (str == "明るい") {
			num = 1;
		} else if (str == "神秘") {
			num = 2;
		} else if (str == "哀愁") {
			num = 3;
		} else if (str == "ダーク") {
			num = 4;
		}
		// SelectBGM can run before Start has cached the AudioSource, so it is fetched here as
		// well.
		if (audiosource == null) {
			audiosource = GetComponent<AudioSource> ();
		}
		audiosource.clip = Bgm [num];
		BGMPlay();
	}
}
