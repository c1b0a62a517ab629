/*
 * A text-entry box built from three children: a nine-slice frame, a blinking cursor sprite and a
 * text display. Characters are filtered to ASCII letters and digits as they are added. The text is
 * kept here and copied to the text display on each Invalidate, which also resizes the frame and
 * puts the cursor just right of the centred text. Input arrives through an MELVIZOInputTextInterpreter
 * added at creation.
 */
using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class MELVIZOTextInput : MELVIZODisplay
{
	public MELVIZOSprite textFrame;

	public MELVIZOSprite textCursor;

	public MELVIZOText textField;

	public string text = string.Empty;

	public bool allComponentsCreated;

	public void Start()
	{
		if (!hasBeenCreated)
		{
			create();
		}
	}

	public override void create()
	{
		if (!hasBeenCreated)
		{
			base.create();
			textFrame = AddSprite();
			// Frame and cursor textures are taken from their materials loaded from Resources, so
			// both materials must exist at these paths.
			textFrame.material = Resources.Load("Materials/inputTextFrame", typeof(Material)) as Material;
			textFrame.texture = textFrame.material.mainTexture as Texture2D;
			textFrame.useSlice9 = true;
			textFrame.slice9XPadding = 10;
			textFrame.slice9YPadding = 10;
			textFrame.create();

			textCursor = AddSprite();
			textCursor.material = Resources.Load("Materials/inputTextCursor", typeof(Material)) as Material;
			textCursor.texture = textCursor.material.mainTexture as Texture2D;
			textCursor.create();
			// The cursor stays hidden until setCursorActivation(true).
			textCursor.gameObject.active = false;

			textField = AddText();

			AddCollider();

			gameObject.AddComponent<MELVIZOInputTextInterpreter>();
		}
	}

	/// <summary>
	/// Only the first character is read, so the string must not be empty. Backspace removes one
	/// character, and anything other than a-z, A-Z or 0-9 is ignored. Invalidate is not called
	/// here.
	/// </summary>
	public void validateAddingChar(string currentInputString)
	{
		char validatedInput = currentInputString[0];
		
		if (validatedInput == '\b')
		{
			if (text.Length > 0) //remove character
			{
				text = text.Substring(0, text.Length - 1);
			}
			return;
		}

		else if (validatedInput >= 'a' && validatedInput <= 'z' || //lower case
		    validatedInput >= 'A' && validatedInput <= 'Z' || //upper case
		    validatedInput >= '0' && validatedInput <= '9') //numbers
		{
			text += validatedInput;
		}
	}
	
	/// <summary>
	/// Example: "a-b 9!" returns "ab9".
	/// </summary>
	public string validateRestrictingString(string characters)
	{
		string finalString = string.Empty;
		
		foreach (char character in characters)
		{
			if (character >= 'a' && character <= 'z' || //lower case
			    character >= 'A' && character <= 'Z' || //upper case
			    character >= '0' && character <= '9') //numbers
			{
				finalString += character;
			}
		}
		
		return finalString;
	}

	public void SetText(string newText)
	{
		text = newText;
		Invalidate();
	}

	public void setCursorActivation(bool makeActive)
	{
		if (makeActive)
		{
			textCursor.gameObject.active = true;

			// Alpha restarts at 1, then fades to 0 over 0.5 seconds and back without end. The
			// material is the sprite's own copy, so only this cursor blinks.
			textCursor.rendererCache.sharedMaterial.SetFloat("_Alpha", 1);
            HOTween.To
                (textCursor.rendererCache.sharedMaterial, 0.5f
                , new TweenParms().Prop("color", new PlugSetFloat(0f).Property("_Alpha")).Loops(-1, LoopType.Yoyo));
		}
		else
		{
            // Kill removes the looping tween started above.
            HOTween.Kill(textCursor.rendererCache.sharedMaterial);
			textCursor.gameObject.active = false;
		}
	}

	public override void Invalidate()
	{
		if (!hasBeenCreated)
		{
			return;
		}

		base.Invalidate();

		// Checked once. Until both children report creation, the method returns before laying
		// anything out.
		if (!allComponentsCreated)
		{
			if (textFrame.hasBeenCreated == false)
			{
				Debug.Log("ERROR:: textFrame of MELVIZOTextInput has not been created!!");
				return;
			}

			if (textField.hasBeenCreated == false)
			{
				Debug.Log("ERROR:: textField of MELVIZOTextInput has not been created!!");
				return;
			}

			allComponentsCreated = true;
		}

		// Insets the text by 10 on the sides and 5 at top and bottom.
		textField.setDimensions(windowRect.width - 20, windowRect.height - 10);
		textField.setPosition(10, 5);
		textField.SetText(text);
		textField.Invalidate();

		textFrame.slice9Width = windowRect.width;
		textFrame.slice9Height = windowRect.height;
		textFrame.applyScale9();
		textFrame.Invalidate();

		// The text is centred, so half the window width plus half the unscaled text width is its
		// right edge. Example: window 200 wide, text bounds 80 at scale 2 give x = 100 + 20 = 120.
		textCursor.setPosition(windowRect.width / 2f + textField.textFieldSize.x / componentManager.scaleFromHeight / 2, 8);

		if (useScalingFromHeight)
		{
			textCursor.setPosition(windowRect.width / 2f + textField.textFieldSize.x / componentManager.scaleFromHeight / 2, 8);
		}
		else if (useScalingFromWidth)
		{
			textCursor.setPosition(windowRect.width / 2f + textField.textFieldSize.x / componentManager.scaleFromWidth / 2, 8);
		}
		else
		{
			textCursor.setPosition(windowRect.width / 2f + textField.textFieldSize.x / 2, 8);
		}

		// Height minus 16 at y 8 leaves 8 units above and below the cursor.
		textCursor.setDimensions(textCursor.windowRect.width, windowRect.height - 16);
	
		base.Invalidate();
	}
}
