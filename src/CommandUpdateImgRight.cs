/*
 * Script command tagged "imgRight". It puts the "image" sprite in the right character slot and
 * picks its color from "show": "hide" makes it clear, "gray" dims it, and other values show it in
 * white. PreCommand preloads the texture.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class CommandUpdateImgRight : ICommand,IPreCommand {
	public string Tag { get { return "imgRight"; } }

	public void Command(Dictionary<string, string> command)
	{
		//パラメータの取得
		string fileName = command["image"];
		string show = command["show"];
		string WhereDraw = "CharaCanvas/Right";
		Image image = GameObject.Find (WhereDraw).GetComponent<Image> ();
		//ロードした結果を代入しに行く
		image.sprite = TextureresourceManager.Load(fileName);
		if (show == "hide") {
			image.color = new Color (0f,0f,0f,0f);
		} else if (show == "gray") {
			image.color = Color.gray;
		} else {
			image.color = Color.white;
		}
	}
	public void PreCommand(Dictionary<string, string> command)
	{
		string fileName = command["image"];

		//Textureの取得
		TextureresourceManager.Load(fileName);
	}
}
