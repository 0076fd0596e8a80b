/*
 * Script command tagged "br". It reads no parameters and calls RequestNextLine on the
 * ScenarioManager singleton.
 */
using System.Collections.Generic;
using UnityEngine;

public class CommandBr : ICommand
{
	public string Tag { get { return "br"; } }

	public void Command(Dictionary<string, string> command)
	{
		ScenarioManager scenarioManager = SingletonMonoBehaviourFast<ScenarioManager>.Instance;
		scenarioManager.RequestNextLine ();
	}
}
