/*
 * Each frame, places an extra deck slot named Deck5 or Deck6, or removes it when the object named
 * Deck3 or Deck4 was found at Start. Objects with any other name are left alone.
 */
using UnityEngine;

public class Deck4Deck5 : MonoBehaviour {
    public GameObject  IsDeck5;
    public GameObject  IsDeck6;

    // Use this for initialization
    void Start () {
        IsDeck5 =  GameObject.Find("Deck3");
        IsDeck6 = GameObject.Find("Deck4");
    }

    // Update is called once per frame
    void Update () {
        UpDestroy();
    }

    void UpDestroy()
    {
        switch (gameObject.name)
        {
            // Deck5
            case "Deck5":
                // Unity's null check is also false for a destroyed object, so if Deck3 is
                // destroyed later, Deck5 stays and moves into place.
                if (IsDeck5)
                {
                    Destroy(this.gameObject);
                }
                else
                {
                    transform.localPosition = new Vector3(121f, 55f, 0f);
                }
                break;
            case "Deck6":
                if (IsDeck6)
                {
                    Destroy(this.gameObject);
                }
                else
                {
                    transform.localPosition = new Vector3(243f, 55f, 0f);
                }
                break;
        }

    }
    }
