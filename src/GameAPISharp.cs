/*
 * Declares two command interfaces that pair a tag with a method taking a string dictionary; one is
 * for a pre-command step.
 */
using System.Collections.Generic;
using UnityEngine;

internal class GameAPISharp
{
}

public interface ICommand
{
	string Tag { get; }

	void Command( Dictionary<string, string> command );
}

public interface IPreCommand
{
	string Tag { get; }

	void PreCommand( Dictionary<string, string> command );
}
