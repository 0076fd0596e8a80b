/*
 * Script command tagged "name" that sets the speaker text under "Canvas/Name" and highlights one
 * of three character slots under "CharaCanvas". The slot named by "place" shows the loaded sprite
 * in white. The other two turn gray if they are visible, or stay fully transparent if they were
 * hidden. PreCommand loads the same "image" texture ahead of time through TextureresourceManager.
 * The "image", "name" and "place" keys must all be present.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CommandName : ICommand, IPreCommand 
{
	public string Tag { get { return "name"; } }

	public void Command(Dictionary<string, string> command)
	{
		//パラメータの取得
		string fileName = command["image"];
		string name = command["name"];
		string place = command ["place"];
		Text text = GameObject.Find ("Canvas/Name").GetComponent<Text>();
		// The literal "none" clears the label instead of showing that text.
		if (name == "none") {
			text.text = string.Empty;
		} else {
			text.text = name;
		}
		//ロードした結果を代入しに行く
		if (place == "Mid") {
			Image image = GameObject.Find ("CharaCanvas/Mid").GetComponent<Image> ();
			// An empty image keeps the slot's current sprite and color, so the speaker can change
			// without touching the portrait.
			if (fileName != string.Empty) {
				image.sprite = TextureresourceManager.Load (fileName);
				image.color = Color.white;
			}
			image = GameObject.Find ("CharaCanvas/Right").GetComponent<Image> ();
			// Alpha 0 marks a hidden slot. It stays invisible rather than showing up gray.
			if (image.color.a != 0f) {
				image.color = Color.gray;
			} else {
				image.color = new Color (0,0,0,0);
			}
			image = GameObject.Find ("CharaCanvas/Left").GetComponent<Image> ();
			if (image.color.a != 0f) {
				image.color = Color.gray;
			} else {
				image.color = new Color (0,0,0,0);
			}
		} else if (place == "Right") {
			Image image = GameObject.Find ("CharaCanvas/Right").GetComponent<Image> ();
			if (fileName != string.Empty) {
				image.sprite = TextureresourceManager.Load (fileName);
				image.color = Color.white;
			}
			image = GameObject.Find ("CharaCanvas/Mid").GetComponent<Image> ();
			if (image.color.a != 0f) {
				image.color = Color.gray;
			} else {
				image.color = new Color (0,0,0,0);
			}
			image = GameObject.Find ("CharaCanvas/Left").GetComponent<Image> ();
			if (image.color.a != 0f) {
				image.color = Color.gray;
			} else {
				image.color = new Color (0,0,0,0);
			}
		} else if (place == "Left") {
			Image image = GameObject.Find ("CharaCanvas/Left").GetComponent<Image> ();
			if (fileName != string.Empty) {
				image.sprite = TextureresourceManager.Load (fileName);
				image.color = Color.white;
			}
			image = GameObject.Find ("CharaCanvas/Right").GetComponent<Image> ();
			if (image.color.a != 0f) {
				image.color = Color.gray;
			} else {
				image.color = new Color (0,0,0,0);
			}
			image = GameObject.Find ("CharaCanvas/Mid").GetComponent<Image> ();
			if (image.color.a != 0f) {
				image.color = Color.gray;
			} else {
				image.color = new Color (0,0,0,0);
			}
		}
	}
	public void PreCommand(Dictionary<string, string> command)
	{
		string fileName = command["image"];

		//Textureの取得
		TextureresourceManager.Load(fileName);
	}
}
