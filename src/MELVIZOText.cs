/*
 * Renders a string with Unity's TextMesh and wraps it to the display width by hand. Invalidate
 * truncates the text and applies font, material and scaled character size. It then rebuilds the
 * string word by word, measuring the renderer bounds after each word and inserting a line break
 * when the line grows wider than the display. The measured bounds become textFieldSize, which the
 * text-entry box uses to place its cursor.
 */
using UnityEngine;


public class MELVIZOText : MELVIZODisplay
{
	public TextMesh textComponent;

    public Renderer rendererCache;

	public string text = string.Empty;

	public Font font;

	public int textLengthMax = 100000;

	public float characterSize = 10;

	/// <summary>
	/// When set, the display height follows the wrapped text height instead of the window
	/// rectangle.
	/// </summary>
	public bool autoSizeWindowHeight;

	public Vector3 textFieldSize = Vector3.zero;

	public TextAlignment alignment = TextAlignment.Center;

    public float lineSpacing = 10;

	public Material material;


	public override void create()
	{
		if (!hasBeenCreated)
		{
			// Without a font the method returns before hasBeenCreated is set, so Invalidate stays
			// a no-op.
			if (font == null)
			{
				Debug.Log("font not set in " + this);
				return;
			}
			base.create();
            rendererCache = gameObject.AddComponent<MeshRenderer>();
            textComponent = gameObject.AddComponent<TextMesh>();
			textComponent.anchor = TextAnchor.MiddleCenter;
            // The field's initial value is replaced by the TextMesh default here.
            lineSpacing = textComponent.lineSpacing;
			textComponent.alignment = alignment;
	        if (material == null)
	        {
	            material = font.material;
	        }
			Invalidate();
		}
	}

	public void SetText(string newText)
	{
		text = newText;
		Invalidate();
	}

	public override void Invalidate()
	{
		if (!hasBeenCreated)
		{
			return;
		}

		if (text.Length > textLengthMax)
		{
			text = text.Substring(0, textLengthMax);
		}

		textComponent.alignment = alignment;
        textComponent.lineSpacing = lineSpacing;
		textComponent.font = font;

		rendererCache.sharedMaterial = material;

	    if (useScalingFromHeight)
	    {
	        textComponent.characterSize = characterSize * componentManager.scaleFromHeight;
	    }
	    else if (useScalingFromWidth)
	    {
	        textComponent.characterSize = characterSize * componentManager.scaleFromWidth;
	    }
	    else
	    {
	        textComponent.characterSize = characterSize;
	    }

		//turn on to make bounds check work
		//idea here is you can update a field in the display list but have it turned off
		bool wasActiveCache = gameObject.active;
		gameObject.active = true;

		if (string.IsNullOrEmpty(text))
		{
			textComponent.text = string.Empty;
		}

		// Splits on single spaces only. Example with width 100: in "aa bb cc", if "aa bb" measures
		// 120 it becomes "aa \nbb", and "cc" is then tried on that second line. A single word
		// wider than the display stays on one overflowing line.
		string[] wordList = text.Split(" "[0]);
		string currentWordString = string.Empty;

        //this is how I get text mesh to wrap!
		for (int i = 0; i < wordList.Length; i++)
		{
			string currentWord = wordList[i].Trim();

			//adds first word to break into proper loop
	        if (i == 0)
	        {
                currentWordString = wordList[0];
                textComponent.text = currentWordString;
	        }

	        //adds words so far without the last word just added
			if (i > 0)
			{
				currentWordString = currentWordString + " " + currentWord;
                textComponent.text = currentWordString;
			}

			//check if words so far are gettin to damn long
			float currentWordsWidth = textComponent.renderer.bounds.size.x;

			if (i > 0 && currentWordsWidth > width)
			{
                //takes off the word just added cause it's TOO FUGGING LONG!  THE NERVE!!!
                currentWordString = currentWordString.Substring(0, currentWordString.Length - currentWord.Length);

				// The cut leaves the space before the removed word, so the word reappears after
				// that space and a newline.
				currentWordString = currentWordString + "\n" + currentWord;
                textComponent.text = currentWordString;
			}
		}

		//set size to pass down
		adjustSizeToTextBounds();

		base.Invalidate();

		gameObject.active = wasActiveCache;
	}

	public virtual void adjustSizeToTextBounds()
	{
		// Bounds are world-space size, so they include the character scaling.
		textFieldSize = textComponent.renderer.bounds.size;

		if (autoSizeWindowHeight)
		{
			// Dividing by the scale the characters were sized with returns to unscaled units:
			// bounds 60 high at scale 2 give height 30.
			float scale = useScalingFromHeight ? componentManager.scaleFromHeight : (useScalingFromWidth ? componentManager.scaleFromWidth : 1);
			setDimensions(windowRect.width, textFieldSize.y / scale);
		}
		else
		{
			setDimensions(windowRect.width, windowRect.height);
		}
	}
}
