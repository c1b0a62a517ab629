// The UI of level 1 as its editor left it, built through the MELVIZO classes' own calls: the
// component manager with its input network and camera, the pause, start and launch buttons, the DMD
// (its three text lines and its animations), the fade plane and the resume countdown; then the
// menus, and the wiring of the controllers' UI fields. Sizes are in units of an 800-high screen.
using UnityEngine;
using Object = UnityEngine.Object;
using Registration = MELVIZODisplay.ObjectSpatialRegistration;
using Corner = MELVIZODisplay.ScreenSpatialRegistration;

public static partial class Levels
{
	static void Interface()
	{
		MELVIZOComponentManager manager = Make<MELVIZOComponentManager>("MELVIZOComponentManager");
		manager.create();
		font = new Font { name = "DMD" };
		Make<FontManager>("FontManager").fontCache = new[] { font };
		Make<DMDManager>("DMDManager");

		// Where a display sits in its parent: by a corner in units, or in fractions of the parent's size.
		void Place(MELVIZODisplay display, Registration registration, Corner corner, float x, float y, bool fraction = false)
		{
			display.objectSpatialRegistration = registration;
			display.screenSpatialRegistration = corner;
			display.convertPositionToPercentageOfParent = fraction;
			display.setPosition(x, y);
		}

		// Black over everything while the table fades in; left on when the UI is first hidden.
		MELVIZOSprite fadePlane = Sprite(manager, "fadePlane", 4, 4);
		fadePlane.useFloodScreen = true;
		fadePlane.ignoreStartUpDeactivation = true;

		MELVIZOSprite pauseButton = Sprite(manager, "pauseButton", 64, 64);
		Place(pauseButton, Registration.TOP_RIGHT, Corner.TOP_RIGHT, 16, 16);
		Button<PauseButtonInterpreter>(pauseButton);

		MELVIZOSprite startButton = Sprite(manager, "startButton", 256, 96);
		Place(startButton, Registration.CENTER, Corner.TOP_LEFT, 0.5f, 0.6f, true);
		Button<IntroButton>(startButton);

		MELVIZOSprite ballLaunchButton = Sprite(manager, "ballLaunchButton", 128, 128);
		Place(ballLaunchButton, Registration.BOTTOM_RIGHT, Corner.BOTTOM_RIGHT, 16, 16);
		Button<BallLaunchInterpreter>(ballLaunchButton);

		// The DMD: a dot background, and over it the three text lines, which a drag moves and a click puts back.
		MELVIZOSprite DMDBackground = Sprite(manager, "DMDBackground", 512, 128);
		Place(DMDBackground, Registration.TOP_CENTER, Corner.TOP_LEFT, 0.5f, 0.01f, true);
		MELVIZODisplay DMDMask = manager.AddDisplay();
		DMDMask.name = "DMDMask";
		DMDMask.setDimensions(512, 128);
		Place(DMDMask, Registration.TOP_CENTER, Corner.TOP_LEFT, 0.5f, 0.01f, true);
		Button<DMDInterpreter>(DMDMask);
		DMDTwoTextLine twoLines = DMDMask.gameObject.AddComponent<DMDTwoTextLine>();
		twoLines.eventType = Constants.GameEvents.DMD_TWOLINE_TEXT;
		twoLines.titleTextField = Text(DMDMask, "titleTextField", "", 2.4f, 480, 30);
		Place(twoLines.titleTextField, Registration.TOP_CENTER, Corner.TOP_LEFT, 0.5f, 0.08f, true);
		twoLines.scoreTextField = Text(DMDMask, "scoreTextField", "", 3.2f, 480, 40);
		Place(twoLines.scoreTextField, Registration.TOP_CENTER, Corner.TOP_LEFT, 0.5f, 0.36f, true);
		twoLines.ballTextField = Text(DMDMask, "ballTextField", "", 1.8f, 480, 22);
		Place(twoLines.ballTextField, Registration.TOP_CENTER, Corner.TOP_LEFT, 0.5f, 0.74f, true);

		// The DMD animations: 64 frames of 512 x 128 in a sheet of 4 columns and 16 rows, each shown on its event.
		foreach (Constants.GameEvents e in new[] { Constants.GameEvents.DMD_BALL_LOCK_1, Constants.GameEvents.DMD_BALL_LOCK_2,
			Constants.GameEvents.DMD_BALL_LOCK_3, Constants.GameEvents.DMD_BALL_LOST, Constants.GameEvents.DMD_JACKPOT })
		{
			MELVIZOSprite sheet = Sprite(manager, e.ToString(), 2048, 2048, 0, 0, 512, 128);
			Place(sheet, Registration.TOP_CENTER, Corner.TOP_LEFT, 0.5f, 0.01f, true);
			DMDScrollingTexture scrolling = sheet.gameObject.AddComponent<DMDScrollingTexture>();
			scrolling.createEventProxy = true;
			scrolling.eventType = e;
		}

		// The countdown before play resumes: stays on when the UI is first hidden, its number hidden.
		MELVIZODisplay countDown = manager.AddDisplay();
		countDown.name = "CountDownToPlayController";
		countDown.ignoreStartUpDeactivation = true;
		countDown.setDimensions(200, 200);
		Place(countDown, Registration.CENTER, Corner.TOP_LEFT, 0.5f, 0.5f, true);
		countDown.gameObject.AddComponent<CountDownToPlayController>();
		MELVIZOText number = Text(countDown, "MELVIZOText", "", 10, 200, 200);
		Place(number, Registration.CENTER, Corner.TOP_LEFT, 0.5f, 0.5f, true);

		Menus(manager);

		MenuManager menus = (MenuManager)Object.FindObjectOfType(typeof(MenuManager));
		menus.pauseButton = pauseButton;
		menus.startButton = startButton;
		Scene_1_Controller scene = (Scene_1_Controller)Object.FindObjectOfType(typeof(Scene_1_Controller));
		scene.fadePlane = fadePlane;
		scene.ballLaunchButton = ballLaunchButton;
		scene.StartButton = startButton;
		scene.DMDMask = DMDMask;
		scene.DMDBackground = DMDBackground;
	}
}
