using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the story's images from Resources/Image, keeping each by name so a second load reuses it.
/// </summary>
public static class TextureresourceManager
{
	static Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
	static HashSet<string> marked = new HashSet<string>();

	public static Sprite Load(string fileName)
	{
		Sprite sprite;
		if (!sprites.TryGetValue(fileName, out sprite)) {
			sprite = Resources.Load<Sprite>("Image/" + fileName);
			sprites[fileName] = sprite;
		}
		return sprite;
	}

	/// <summary>
	/// Records the name as in use.
	/// </summary>
	public static void Mark(string name)
	{
		marked.Add(name);
	}
}
