// The two levels as the editor left them: the objects that the scripts look up or read, wired as
// their fields and Find paths say, with blank art. Level 1 is the table's objects, then the UI.
using UnityEngine;

public static partial class Levels
{
	public static void Table()
	{
		TableObjects();
		Interface();
	}

	// A new object, named after what reads it, under a parent, with a tag.
	static GameObject Make(string name, Transform parent = null, string tag = null)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent;
		if (tag != null) g.tag = tag;
		return g;
	}

	static T Make<T>(string name, Transform parent = null, string tag = null) where T : Component
	{
		return Make(name, parent, tag).AddComponent<T>();
	}

	// Missing art: a blank material with a blank texture, a sound or clip of a length.
	static Material Art(string name)
	{
		return Resources.Load(name, typeof(Material)) as Material;
	}

	static AudioClip Sound(string name, float length = 1f)
	{
		return new AudioClip { name = name, length = length };
	}

	static AnimationClip Clip(string name, float length = 1f)
	{
		return new AnimationClip { name = name, length = length };
	}
}
