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

	// The UI's one font, made with the FontManager that hands it out.
	static Font font;

	// A sprite of its texture's size (or of the clipped part of it) at x, y, with its own copy of the material.
	static MELVIZOSprite Sprite(MELVIZODisplay parent, string name, int width, int height, float x = 0, float y = 0, float clipWidth = 0, float clipHeight = 0)
	{
		MELVIZOSprite sprite = parent.AddSprite();
		sprite.name = name;
		sprite.material = Art(name);
		sprite.texture = new Texture2D(width, height);
		sprite.useTextureClipping = clipWidth > 0;
		sprite.textureClippingRect = new Rect(0, 0, clipWidth, clipHeight);
		sprite.setPosition(x, y);
		sprite.create();
		return sprite;
	}

	static MELVIZOText Text(MELVIZODisplay parent, string name, string text, float characterSize, float width, float height, float x = 0, float y = 0)
	{
		MELVIZOText field = parent.AddText();
		field.name = name;
		field.font = font;
		field.characterSize = characterSize;
		field.text = text;
		field.setDimensions(width, height);
		field.setPosition(x, y);
		field.create();
		return field;
	}

	static T Button<T>(MELVIZODisplay display, Constants.GameEvents eventType = Constants.GameEvents.NONE) where T : MELVIZOInputInterpreterBase
	{
		display.AddCollider();
		T button = display.gameObject.AddComponent<T>();
		if (button is ButtonGenericAction action) action.eventType = eventType;
		return button;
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
