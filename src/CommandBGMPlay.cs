/*
 * Script command tagged "bgm". It reads the "play" parameter and passes it to BGMPlay on the
 * ScenarioManager singleton.
 */
using System.Collections.Generic;
using UnityEngine;

public class CommandBGMPlay : ICommand
{
	public string Tag { get { return "bgm"; } }

	public void Command(Dictionary<string, string> command)
	{
		//パラメータの取得
		string fileName = command["play"];

		ScenarioManager scenarioManager = SingletonMonoBehaviourFast<ScenarioManager>.Instance;
		scenarioManager.BGMPlay(fileName);
	}
}
