/*
 * Script command tagged "background". It hands the "bg" parameter to ChangeBackGround on the
 * ScenarioManager singleton; a missing "bg" key throws.
 */
using System.Collections.Generic;
using UnityEngine;

public class CommandBackGround : ICommand
{
	public string Tag { get { return "background"; } }

	public void Command(Dictionary<string, string> command)
	{
		//パラメータの取得
		string fileName = command["bg"];

		ScenarioManager scenarioManager = SingletonMonoBehaviourFast<ScenarioManager>.Instance;
		scenarioManager.ChangeBackGround(fileName);
	}
}
