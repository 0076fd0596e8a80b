/*
 * Script command tagged "nextscene". It passes the "scene" parameter to LoadNextScene on the
 * ScenarioManager singleton; the key must be present.
 */
using System.Collections.Generic;
using UnityEngine;

public class CommandJumpNextScene : ICommand
{
	public string Tag { get { return "nextscene"; } }

	public void Command(Dictionary<string, string> command)
	{
		//パラメータの取得
		string fileName = command["scene"];

		ScenarioManager scenarioManager = SingletonMonoBehaviourFast<ScenarioManager>.Instance;
		scenarioManager.LoadNextScene(fileName);
	}
}
