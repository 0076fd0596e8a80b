/*
 * Script command tagged "jump". It passes the "fileName" parameter to UpdateLines on the
 * ScenarioManager singleton; the key must be present.
 */
using System.Collections.Generic;
using UnityEngine;

public class CommandJumpNextScenario : ICommand
{
	public string Tag { get { return "jump"; } }

	public void Command(Dictionary<string, string> command)
	{
		ScenarioManager scenarioManager = SingletonMonoBehaviourFast<ScenarioManager>.Instance;
		string fileName = command["fileName"];
		scenarioManager.UpdateLines(fileName);
	}
}
