/*
 * Plays a scenario text asset picked from saved progress, one line per mouse click. Start fills
 * two tag-keyed tables, one of every ICommand and one of those that are also IPreCommand, then
 * chooses the file and calls UpdateLines. UpdateLines splits the file into lines, runs every
 * pre-command in the file once, resets currentLine and shows the first line. RequestNextLine shows
 * a line with its bracketed commands removed and dispatches each command by tag. Commands act on
 * the scene through BGMPlay, ChangeBackGround and LoadNextScene.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays a scenario file from Resources/Scenario one line at a time. A line is text with commands
/// written [tag key=value ...]; the text goes to the story Text and each command runs through the
/// ICommand of its tag.
/// </summary>
public class ScenarioManager : SingletonMonoBehaviourFast<ScenarioManager>
{
	public GameObject NowLoading;
	[SerializeField]
	private Text uiText;
	private bool isNowLoading;

	/// <summary>
	/// Group 1 is the tag and group 2 is the run of space-led key=value pairs, so "[t a=1 b=2]"
	/// yields "t" and " a=1 b=2". A value holding a space fails to match, and the whole bracket
	/// then stays in the shown text.
	/// </summary>
	static readonly Regex commandPattern = new Regex (@"\[(\w+)((?:\s+[^\s\]=]+=[^\s\]]*)*)\s*\]");
	Dictionary<string, ICommand> commands = new Dictionary<string, ICommand> ();
	Dictionary<string, IPreCommand> preCommands = new Dictionary<string, IPreCommand> ();
	string[] lines = new string[0];
	int currentLine;

	void Start ()
	{
		ICommand[] all = {
			new CommandName (), new CommandBr (), new CommandJumpNextScenario (), new CommandBGMPlay (),
			new CommandJumpNextScene (), new CommandBackGround (), new CommandUpdateImage (),
			new CommandUpdateImgLeft (), new CommandUpdateImgRight (),
		};
		foreach (ICommand command in all) {
			// If two commands share a Tag, the later one replaces the earlier.
			commands [command.Tag] = command;
			if (command is IPreCommand) {
				preCommands [command.Tag] = (IPreCommand)command;
			}
		}

		// A side story comes first, then a replayed story from the quest map, then the main story.
		int substory = PlayerPrefs.GetInt ("substory");
		int flashback = PlayerPrefs.GetInt ("flashback");
		string fileName;
		if (substory > 0) {
			fileName = "substory" + substory;
		} else if (flashback > 0) {
			fileName = "story" + flashback;
			// The flashback is cleared and saved so that the next load falls back to the main
			// story. The substory key is not cleared here.
			PlayerPrefs.SetInt ("flashback", 0);
			PlayerPrefs.Save ();
		} else {
			fileName = "story" + PlayerPrefs.GetInt ("mainstory");
		}
		UpdateLines (fileName);
	}

	void Update ()
	{
		if (Input.GetMouseButtonDown (0)) {
			RequestNextLine ();
		}
	}

	public void UpdateLines (string fileName)
	{
		TextAsset scenario = Resources.Load<TextAsset> ("Scenario/" + fileName);
		if (scenario == null) {
			Debug.LogError ("Scenario not found: " + fileName);
			return;
		}
		// Carriage returns are stripped before splitting, and blank lines are dropped so that
		// every click shows real content.
		lines = scenario.text.Replace ("\r", "").Split (new[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
		currentLine = 0;
		// Every pre-command in the whole file runs in file order before the first line is shown.
		foreach (string line in lines) {
			foreach (Match match in commandPattern.Matches (line)) {
				IPreCommand preCommand;
				if (preCommands.TryGetValue (match.Groups [1].Value, out preCommand)) {
					preCommand.PreCommand (Parameters (match));
				}
			}
		}
		// With zero lines this returns at once and the text keeps its old value.
		RequestNextLine ();
	}

	public void RequestNextLine ()
	{
		if (currentLine >= lines.Length) {
			return;
		}
		string line = lines [currentLine];
		// The index advances before dispatch. A command that calls UpdateLines therefore leaves
		// currentLine at the new file's position, while the remaining commands on the old line
		// still run.
		currentLine++;
		uiText.text = commandPattern.Replace (line, "").Trim ();
		foreach (Match match in commandPattern.Matches (line)) {
			ICommand command;
			if (commands.TryGetValue (match.Groups [1].Value, out command)) {
				command.Command (Parameters (match));
			} else {
				Debug.LogWarning ("Unknown command: " + match.Groups [1].Value);
			}
		}
	}

	static Dictionary<string, string> Parameters (Match match)
	{
		Dictionary<string, string> parameters = new Dictionary<string, string> ();
		// Each pair is split at its first '=' only, because keys cannot contain '=', so "a=b=c"
		// gives key "a" and value "b=c". "k=" gives an empty value, and a repeated key keeps its
		// last value.
		foreach (string pair in match.Groups [2].Value.Split (new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries)) {
			int equals = pair.IndexOf ('=');
			parameters [pair.Substring (0, equals)] = pair.Substring (equals + 1);
		}
		return parameters;
	}

	public void BGMPlay (string fileName)
	{
		GameObject.Find ("BGMManager").GetComponent<BGMManager> ().SelectBGM (fileName);
	}

	public void ChangeBackGround (string bg)
	{
		GameObject.Find ("BGControl").GetComponent<BGControl> ().ChangeBG (bg);
	}

	/// <summary>
	/// The flag keeps a second nextscene from starting another loading screen.
	/// </summary>
	public void LoadNextScene (string scene)
	{
		if (!isNowLoading) {
			GameObject obj = Instantiate (NowLoading, new Vector3 (0, 1, -9.5f), Quaternion.identity);
			obj.GetComponent<NowLoading> ().nextscene = scene;
			// Nothing shown ever clears the flag, so each manager spawns at most one loading
			// object.
			isNowLoading = true;
		}
	}
}
