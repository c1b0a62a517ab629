// The menus of level 1 as their editor left them: MenuManager, and under the component manager each
// panel, button and text that its fields and the menu states' Find paths name, built through the
// MELVIZO classes' own calls. Sizes are in units of an 800-high screen; the panels sit below the DMD.
using UnityEngine;
using Registration = MELVIZODisplay.ObjectSpatialRegistration;
using Corner = MELVIZODisplay.ScreenSpatialRegistration;

public static partial class Levels
{
	static void Menus(MELVIZOComponentManager manager)
	{
		MenuManager menus = Make<MenuManager>("MenuManager");

		// A display of a size at x, y units from its parent's top left corner.
		MELVIZODisplay Panel(MELVIZODisplay parent, string name, float width, float height, float x = 0, float y = 0)
		{
			MELVIZODisplay panel = parent.AddDisplay();
			panel.name = name;
			panel.setDimensions(width, height);
			panel.setPosition(x, y);
			return panel;
		}

		// A panel centred on the screen below the DMD; with a spacing, its children stacked.
		T Centred<T>(T panel, float spacing = -1) where T : MELVIZODisplay
		{
			panel.objectSpatialRegistration = Registration.CENTER;
			panel.convertPositionToPercentageOfParent = true;
			panel.setPosition(0.5f, 0.6f);
			if (spacing < 0) return panel;
			panel.AddLayoutUtility();
			panel.layoutUtility.spacerY = spacing;
			return panel;
		}

		T ButtonSprite<T>(MELVIZODisplay parent, string name, float x = 0, float y = 0, Constants.GameEvents eventType = Constants.GameEvents.NONE) where T : MELVIZOInputInterpreterBase
		{
			return Button<T>(Sprite(parent, name, 320, 64, x, y), eventType);
		}

		// A box with its two ticks, checkbox_no and checkbox_yes, that its script shows in turn.
		T CheckBox<T>(MELVIZODisplay parent, string name, float x = 0, float y = 0) where T : MELVIZOInputInterpreterBase
		{
			MELVIZODisplay box = Panel(parent, name, 220, 56, x, y);
			Sprite(box, "checkbox_no", 48, 48, 4, 4);
			Sprite(box, "checkbox_yes", 48, 48, 4, 4);
			return Button<T>(box);
		}

		// A text entry: its frame, cursor and text made by create, then the text given its font.
		MELVIZOTextInput TextInput(MELVIZODisplay parent, string name, float x, float y)
		{
			MELVIZOTextInput input = parent.AddTextInput();
			input.name = name;
			input.setDimensions(320, 56);
			input.setPosition(x, y);
			input.create();
			input.textField.font = font;
			input.textField.characterSize = 2;
			input.textField.create();
			return input;
		}

		// The frame of every menu: close at the pause button's place, previous with its lit arrow, the user's name.
		MELVIZODisplay mainItems = manager.AddDisplay();
		mainItems.name = "mainItems";
		mainItems.useFloodScreen = true;
		MELVIZOSprite close = Sprite(mainItems, "CloseMenuInterpreter", 64, 64, 16, 16);
		close.objectSpatialRegistration = Registration.TOP_RIGHT;
		close.screenSpatialRegistration = Corner.TOP_RIGHT;
		Button<CloseMenuInterpreter>(close);
		MELVIZOSprite previousButton = Sprite(mainItems, "previousButton", 64, 64, 16, 16);
		Button<PreviousMenuInterpreter>(previousButton);
		MELVIZOSprite previousButtonArrowLit = Sprite(previousButton, "previousButtonArrowLit", 64, 64);
		MELVIZOText usernameMainMenu = Text(mainItems, "usernameMainMenu", "", 2, 480, 48, 0.5f, 0.18f);
		usernameMainMenu.objectSpatialRegistration = Registration.TOP_CENTER;
		usernameMainMenu.convertPositionToPercentageOfParent = true;

		MELVIZODisplay rootMenu = Centred(Panel(manager, "rootMenu", 320, 464), 16);
		ButtonSprite<NewGameButtonInterpreter>(rootMenu, "NewGameButtonInterpreter");
		ButtonSprite<HighScoreMenuOpen>(rootMenu, "HighScoreMenuOpen");
		ButtonSprite<CameraMenuOpen>(rootMenu, "CameraMenuOpen");
		ButtonSprite<PlayersMenuOpen>(rootMenu, "PlayersMenuOpen");
		ButtonSprite<TableGuideOpen>(rootMenu, "TableGuideOpen");
		ButtonSprite<QuitButtonInterpreter>(rootMenu, "QuitButtonInterpreter");

		// The mini menus: before a game without or with a user, and after a game.
		MELVIZODisplay miniMenuIntroNoplayer = Centred(Panel(manager, "miniMenuIntroNoplayer", 320, 144), 16);
		ButtonSprite<NewGameButtonInterpreter>(miniMenuIntroNoplayer, "NewGameButtonInterpreter");
		ButtonSprite<PlayersMenuOpen>(miniMenuIntroNoplayer, "PlayersMenuOpen");

		MELVIZODisplay miniMenuIntroHasPlayer = Centred(Panel(manager, "miniMenuIntroHasPlayer", 320, 208), 16);
		MELVIZOText usernameMiniMenu = Text(miniMenuIntroHasPlayer, "usernameMiniMenu", "", 2, 320, 48);
		ButtonSprite<NewGameButtonInterpreter>(miniMenuIntroHasPlayer, "NewGameButtonInterpreter");
		ButtonSprite<PlayersMenuOpen>(miniMenuIntroHasPlayer, "PlayersMenuOpen");

		// A nine-slice frame that its state sizes to the list inside, whose submit part shows while a score waits to go on line.
		MELVIZOSprite miniMenuGameOverPlayer = manager.AddSprite();
		miniMenuGameOverPlayer.name = "miniMenuGameOverPlayer";
		miniMenuGameOverPlayer.material = Art("miniMenuGameOverPlayer");
		miniMenuGameOverPlayer.texture = new Texture2D(400, 400);
		miniMenuGameOverPlayer.useSlice9 = true;
		miniMenuGameOverPlayer.slice9XPadding = 24;
		miniMenuGameOverPlayer.slice9YPadding = 24;
		miniMenuGameOverPlayer.create();
		Centred(miniMenuGameOverPlayer);
		MELVIZODisplay gameOverList = Panel(miniMenuGameOverPlayer, "list", 320, 320, 40, 40);
		gameOverList.AddLayoutUtility();
		gameOverList.layoutUtility.spacerY = 16;
		ButtonSprite<NewGameButtonInterpreter>(gameOverList, "NewGameButtonInterpreter");
		ButtonSprite<PlayersMenuOpen>(gameOverList, "PlayersMenuOpen");
		Text(gameOverList, "blurb1", "Your best score is not on line yet.", 2, 320, 40);
		Text(gameOverList, "blurb2", "Send it now?", 2, 320, 40);
		ButtonSprite<ButtonGenericAction>(gameOverList, "submit", 0, 0, Constants.GameEvents.SUBMIT_SCORES_ONLINE);

		// High scores: local or on line, five rows of name and score.
		MELVIZODisplay highScoresMenu = Centred(Panel(manager, "highScoresMenu", 480, 560));
		CheckBoxGeneric local = CheckBox<CheckBoxGeneric>(highScoresMenu, "local", 0, 0);
		local.canToggle = false;
		CheckBoxGeneric online = CheckBox<CheckBoxGeneric>(highScoresMenu, "online", 260, 0);
		online.canToggle = false;
		MELVIZODisplay scores = Panel(highScoresMenu, "list", 480, 232, 0, 72);
		scores.AddLayoutUtility();
		scores.layoutUtility.spacerY = 8;
		for (int i = 1; i <= 5; i++)
		{
			MELVIZODisplay row = Panel(scores, "score" + i, 480, 40);
			Text(row, "username", "", 2, 300, 40);
			Text(row, "score", "", 2, 180, 40, 300, 0);
		}
		Text(highScoresMenu, "loading", "LOADING", 2, 480, 40, 0, 320);
		ButtonSprite<ButtonGenericAction>(highScoresMenu, "submit", 80, 480, Constants.GameEvents.SUBMIT_SCORES_ONLINE);

		// Camera views 1 to 5, each tagged with its view's name, and ball tracking.
		MELVIZODisplay cameraMenu = Centred(Panel(manager, "cameraMenu", 220, 376), 8);
		for (int i = 1; i <= 5; i++)
			CheckBox<CameraViewSelect>(cameraMenu, "view_" + i).tag = "CAM_VIEW_" + i;
		CheckBox<CameraBallTrackButton>(cameraMenu, "ball_tracking");

		// A new user: the name field, on line or not, and the prompt that tells how it went.
		MELVIZODisplay createUserMenu = Centred(Panel(manager, "createUserMenu", 480, 560));
		TextInput(createUserMenu, "username", 80, 0);
		CheckBox<CheckBoxGeneric>(createUserMenu, "checkbox_online", 130, 72);
		Text(createUserMenu, "blurb_online", "Your name is also registered on line.", 2, 480, 64, 0, 140);
		Text(createUserMenu, "blurb_offline", "Your name is kept on this device only.", 2, 480, 64, 0, 140);
		ButtonSprite<ButtonGenericAction>(createUserMenu, "submit", 80, 220);
		Text(createUserMenu, "loading", "LOADING", 2, 480, 40, 0, 300);
		MELVIZODisplay createPrompt = Panel(createUserMenu, "prompt", 480, 240, 0, 72);
		Text(createPrompt, "heading", "", 2, 480, 48);
		Text(createPrompt, "message", "", 2, 480, 96, 0, 56);
		ButtonSprite<NewGameButtonInterpreter>(createPrompt, "new_game", 80, 168);
		ButtonSprite<ButtonGenericAction>(createPrompt, "try_again", 80, 168);

		// Choosing a user: a scrolling list of rows copied from its hidden template row, and a new user.
		MELVIZODisplay chooseUserMenu = Centred(Panel(manager, "chooseUserMenu", 480, 560));
		MELVIZODisplay users = Panel(chooseUserMenu, "list", 320, 400, 80, 0);
		users.AddMaskUtility();
		users.maskUtility.scrollingDisplay.AddLayoutUtility();
		users.maskUtility.scrollingDisplay.layoutUtility.spacerY = 8;
		Button<ButtonListGenericAction>(Text(users, "player", "", 2, 320, 48));
		users.maskUtility.reParentChildren();
		ButtonSprite<ButtonGenericAction>(chooseUserMenu, "ButtonGenericAction", 80, 480, Constants.GameEvents.CREATE_PLAYER);

		// Sending the score on line, with a new name if the first is refused.
		MELVIZODisplay submitScoresMenu = Centred(Panel(manager, "submitScoresMenu", 480, 560));
		Text(submitScoresMenu, "loading", "LOADING", 2, 480, 40, 0, 440);
		MELVIZODisplay changeUsername = Panel(submitScoresMenu, "change_username", 480, 144);
		TextInput(changeUsername, "username", 80, 0);
		ButtonSprite<ButtonGenericAction>(changeUsername, "submit", 80, 80);
		MELVIZODisplay submitPrompt = Panel(submitScoresMenu, "prompt", 480, 240, 0, 180);
		Text(submitPrompt, "heading", "", 2, 480, 48);
		Text(submitPrompt, "message", "", 2, 480, 96, 0, 56);
		ButtonSprite<ButtonGenericAction>(submitPrompt, "try_again", 80, 168);

		MELVIZOSprite tableGuideMenu = Centred(Sprite(manager, "tableGuideMenu", 480, 560));

		menus.previousButton = previousButton;
		menus.rootMenu = rootMenu;
		menus.highScoresMenu = highScoresMenu;
		menus.cameraMenu = cameraMenu;
		menus.createUserMenu = createUserMenu;
		menus.chooseUserMenu = chooseUserMenu;
		menus.mainItems = mainItems;
		menus.miniMenuIntroNoplayer = miniMenuIntroNoplayer;
		menus.miniMenuIntroHasPlayer = miniMenuIntroHasPlayer;
		menus.miniMenuGameOverPlayer = miniMenuGameOverPlayer;
		menus.previousButtonArrowLit = previousButtonArrowLit;
		menus.submitScoresMenu = submitScoresMenu;
		menus.usernameMainMenu = usernameMainMenu;
		menus.usernameMiniMenu = usernameMiniMenu;
		menus.tableGuideMenu = tableGuideMenu;
	}
}
