// Level 1, the table: the main camera, the game's controllers, flippers, balls and launchers, the
// lights, targets, bumpers, triggers and scenery, wired as the scripts' fields and Find paths say.
// The table lies in x -5..5 (left to right), z -10..10 (flippers to the top); art is blank.
using UnityEngine;

public static partial class Levels
{
	static void TableObjects()
	{
		// The main camera under the holder that nudges shake: the intro flight, which ends in an
		// animation event, then a loop until the ball is ready.
		Transform holder = Make("holder").transform;
		Camera camera = Make<Camera>("CameraMainController", holder, "MainCamera");
		camera.transform.position = new Vector3(0f, 8.5f, -17.68f);
		camera.transform.rotation = Quaternion.Euler(27f, 0f, 0f);
		camera.fov = 35f;
		Animation flight = camera.gameObject.AddComponent<Animation>();
		CameraMainController cameraController = camera.gameObject.AddComponent<CameraMainController>();
		cameraController.move_Animation_1 = Clip("move_Animation_1", 6f);
		cameraController.move_Animation_1.AddEvent(new AnimationEvent { time = 6f, functionName = "IntroAnimationComplete" });
		cameraController.move_Animation_2 = Clip("move_Animation_2", 12f);
		flight.AddClip(cameraController.move_Animation_1, "move_Animation_1");
		flight.AddClip(cameraController.move_Animation_2, "move_Animation_2");
		flight["move_Animation_2"].wrapMode = WrapMode.Loop;

		// The game controller with the light chase; its UI fields are wired by Interface().
		Scene_1_Controller scene = Make<Scene_1_Controller>("Scene_1_Controller");
		scene.gameObject.AddComponent<TableLightController>();
		scene.SFXBackground = Sound("SFXBackground", 90f);
		scene.SFXMissionStart = Sound("SFXMissionStart", 3f);
		scene.SFXMissionComplete = Sound("SFXMissionComplete", 4f);

		// Flippers: left ones on LeftControl, right ones on RightControl, turning the other way.
		GamePlayManager play = Make<GamePlayManager>("GamePlayManager");
		Rigidbody table = Make<Rigidbody>("connectedBody", play.transform);
		table.isKinematic = true;
		play.flipperLeftBottom = Flipper("flipperLeftBottom", play.transform, table, KeyCode.LeftControl, 1f, -1.6f, -8.5f);
		play.flipperRightBottom = Flipper("flipperRightBottom", play.transform, table, KeyCode.RightControl, -1f, 1.6f, -8.5f);
		play.flipperLeftTop = Flipper("flipperLeftTop", play.transform, table, KeyCode.LeftControl, 1f, -4f, 2f);
		play.flipperRightMiddle = Flipper("flipperRightMiddle", play.transform, table, KeyCode.RightControl, -1f, 4f, -2f);

		// The ball (BallManager copies it twice as BALL2 and BALL3) and the two launchers.
		BallManager balls = Make<BallManager>("BallManager");
		GameObject ball = Make("activeBall", balls.transform, "BALL1");
		ball.transform.position = new Vector3(4.6f, 0.3f, -7f);
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<TrailRenderer>().sharedMaterial = Art("trail");
		ball.AddComponent<Collider>();
		balls.activeBall = ball.AddComponent<PinBallBall>();
		balls.activeBall.ballRolling = Sound("ballRolling", 2f);
		balls.activeBall.ballSteelSliding = Sound("ballSteelSliding", 2f);
		balls.launcher1 = Launcher("launcher1", balls.transform, 4.6f);
		balls.launcher2 = Launcher("launcher2", balls.transform, -4.6f);
		balls.missionHoleBallRest = Make("missionHoleBallRest", balls.transform).transform;
		balls.missionHoleBallRest.position = new Vector3(0f, -0.3f, 4f);
		balls.jackpotLight = Lamp("jackpotLight", balls.transform, 0f, 0.5f);
		balls.multiball = Sound("multiball", 3f);
		balls.ballLock = Sound("ballLock", 1.5f);

		ComboController combo = Make<ComboController>("ComboController");
		combo.light1 = Lamp("light1", combo.transform, -0.9f, -3f);
		combo.light2 = Lamp("light2", combo.transform, -0.3f, -3.2f);
		combo.light3 = Lamp("light3", combo.transform, 0.3f, -3.4f);
		combo.light4 = Lamp("light4", combo.transform, 0.9f, -3.6f);
		combo.comboAudio = Sound("comboAudio", 1.5f);

		// The four top lanes find their controller; their lights and the ball save light.
		LaneTriggerController lanes = Make<LaneTriggerController>("LaneTriggerController");
		for (int i = 1; i <= 4; i++)
			Make<LaneTrigger>("LANE_TRIGGER_" + i, lanes.transform, "LANE_TRIGGER_" + i).transform.position = new Vector3(-4.5f + 2 * i, 0.3f, 8.5f);
		lanes.light1 = Lamp("light1", lanes.transform, -2.5f, 7.8f);
		lanes.light2 = Lamp("light2", lanes.transform, -0.5f, 7.7f);
		lanes.light3 = Lamp("light3", lanes.transform, 1.5f, 7.6f);
		lanes.light4 = Lamp("light4", lanes.transform, 3.5f, 7.5f);
		lanes.ballSaveLight = Lamp("ballSaveLight", lanes.transform, 0f, -9.5f);

		// Orbits: 1 then 3 is the left orbit, 2 then 1 the right one, 4 clears both.
		OrbitController orbits = Make<OrbitController>("OrbitController");
		Vector3[] orbitAt = { new Vector3(-4.3f, 0.3f, 3f), new Vector3(4.3f, 0.3f, 3f), new Vector3(-3f, 0.3f, 9.3f), new Vector3(3f, 0.3f, 9.3f) };
		for (int i = 1; i <= 4; i++)
			Make<OrbitTrigger>("ORBIT_TRIGGER_" + i, orbits.transform, "ORBIT_TRIGGER_" + i).transform.position = orbitAt[i - 1];

		// The mission hole, the target lights that the missions light, and the six mission lights.
		MissionModesController missions = Make<MissionModesController>("MissionModesController");
		missions.transform.position = new Vector3(0f, 0f, 4f);
		missions.light1 = Lamp("light1", missions.transform, -3.8f, 2.5f);
		missions.light2 = Lamp("light2", missions.transform, -2.5f, 5f);
		missions.light3 = Lamp("light3", missions.transform, -3.2f, 5.5f);
		missions.light4 = Lamp("light4", missions.transform, 2.3f, 4.8f);
		missions.light5 = Lamp("light5", missions.transform, -3.6f, 7f);
		missions.light6 = Lamp("light6", missions.transform, 3.2f, 0.6f);
		missions.light7 = Lamp("light7", missions.transform, 3.4f, 5.8f);
		missions.light8 = Lamp("light8", missions.transform, 3.4f, -0.4f);
		missions.light9 = Lamp("light9", missions.transform, 3.6f, 7.2f);
		missions.light10 = Lamp("light10", missions.transform, 3.8f, 2.4f);
		missions.missionLight1 = Lamp("missionLight1", missions.transform, -1.5f, 1.4f);
		missions.missionLight2 = Lamp("missionLight2", missions.transform, -0.9f, 1.2f);
		missions.missionLight3 = Lamp("missionLight3", missions.transform, -0.3f, 1.1f);
		missions.missionLight4 = Lamp("missionLight4", missions.transform, 0.3f, 1f);
		missions.missionLight5 = Lamp("missionLight5", missions.transform, 0.9f, 0.9f);
		missions.missionLight6 = Lamp("missionLight6", missions.transform, 1.5f, 0.8f);
		missions.missionHoleLight = Lamp("missionHoleLight", missions.transform, 0f, 3.2f);

		// The wishing well ramp: x2, x4, x6, x8.
		MultiplierRampController ramp = Make<MultiplierRampController>("MultiplierRampController");
		ramp.transform.position = new Vector3(-2.5f, 0.5f, 6f);
		ramp.MultiplierLights = new TableLightEmittingItem[4];
		for (int i = 0; i < 4; i++) ramp.MultiplierLights[i] = Lamp("MultiplierLights" + (i + 1), ramp.transform, -2.2f + 0.3f * i, -1f - 0.5f * i);

		// The extra ball target is its own light.
		Lamp("ExtraBallController", null, 0f, -5f).gameObject.AddComponent<ExtraBallController>();

		TreasureChestController chest = Make<ParticleSystem>("TreasureChestController").gameObject.AddComponent<TreasureChestController>();
		chest.transform.position = new Vector3(2.5f, 0.5f, 5.5f);
		chest.sfx = Sound("sfx", 1f);
		chest.sfxJackpot = Sound("sfxJackpot", 2f);
		chest.light1 = Lamp("light1", chest.transform, 2.3f, 4.3f);

		WishingWellController well = Make<WishingWellController>("WishingWellController");
		well.transform.position = new Vector3(-3.5f, 0.5f, 6.5f);
		well.lightPhase1 = Lamp("lightPhase1", well.transform, -3.4f, 4.2f);
		well.lightPhase2 = Lamp("lightPhase2", well.transform, -3f, 4f);
		well.lightPhase3 = Lamp("lightPhase3", well.transform, -2.6f, 3.8f);
		well.SFXWishingWell = Sound("SFXWishingWell", 2f);

		// The two sword pirates by their bumpers, and the pirate asleep in his chair.
		PirateBumpersController pirates = Make<PirateBumpersController>("PirateBumpersController");
		pirates.pirate1 = Pirate<Pirate1Controller>("pirate1", pirates.transform, 0.5f, ("idle_left_v1", 2f), ("idle_right_v1", 2f),
			("idle_1_v1", 3f), ("idle_2_v1", 3f), ("idle_3_v1", 3f), ("idle_turn_left_v1", 1f), ("idle_turn_right_v1", 1f),
			("draw_sword_v1", 1f), ("draw_sword_idle_v1", 2f), ("sword_attack_1_v1", 1.2f), ("sheath_sword_v1", 1f));
		pirates.pirate2 = Pirate<Pirate2Controller>("pirate2", pirates.transform, 2.5f, ("idle_1", 4f),
			("draw_sword_v2", 1f), ("draw_sword_idle_v2", 2f), ("sword_attack_1_v2", 1.2f), ("sheath_sword_v2", 1f));
		pirates.swordFightAudio = Sound("swordFightAudio", 1.5f);
		pirates.voiceOnGaurdAudio = Sound("voiceOnGaurdAudio", 2f);
		Bumper(Constants.GameEvents.PIRATE_BUMPERS, pirates.transform, 1.5f, 2f);
		Bumper(Constants.GameEvents.ELECTRIC_BUMPER_1, null, -1.5f, 6.5f);
		Pirate<Pirate3Controller>("Pirate3Controller", null, -4f, ("fright_awake", 2.5f), ("sleep_in_chair", 4f));

		// Targets, rails, ramps and triggers that report to the missions and combos.
		DropTarget(Constants.GameEvents.TAVERN_DROPTARGET_1, 3.5f, 1f);
		DropTarget(Constants.GameEvents.TAVERN_DROPTARGET_2, 3.7f, 0f);
		Target<TavernDoorCollider>("TavernDoorCollider", 3.8f, 6.2f).sfx = Sound("tavernDoor", 1f);
		Target<HabiTrailController>("HabiTrailController", -1f, 7f);
		Target<TentOrbitTrigger>("TentOrbitTrigger", -4.2f, 8.5f);
		Target<LightHouseRampController>("LightHouseRampController", 4f, 8.5f);
		Target<BallOutCollider>("BallOutCollider", 0f, -10.5f);

		// Ball tracking: the camera follows the ball from the launch lanes to the top.
		CamTrackComponent camTrack = Make<CamTrackComponent>("CamTrackComponent");
		Make<CamTrackTrigger>("CamTrackTriggerStart", camTrack.transform).transform.position = new Vector3(4.6f, 0.3f, -5f);
		CamTrackTrigger stop = Make<CamTrackTrigger>("CamTrackTriggerStop", camTrack.transform);
		stop.transform.position = new Vector3(4.6f, 0.3f, 6f);
		stop.isStartStop = false;

		// Scenery: the cat's head follows the camera, then the ball; the macaw turns; the table tilts.
		CatController cat = Target<CatController>("CatController", -4.5f, -3f);
		cat.head = Make("head", cat.transform).transform;
		cat.lookAtTransform = camera.transform;
		Target<MacawController>("MacawController", 4.5f, 9.5f);
		Make<Table>("Table");
		Make<Rigidbody>("Spinner").gameObject.AddComponent<Spinner>().transform.position = new Vector3(-4f, 0.5f, 1f);
		MeshFilter water = Make<MeshFilter>("UVShift");
		water.mesh.vertices = new[] { new Vector3(-5, 0, 9), new Vector3(5, 0, 9), new Vector3(-5, 0, 10), new Vector3(5, 0, 10) };
		water.mesh.uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
		water.gameObject.AddComponent<MeshRenderer>().sharedMaterial = Art("water");
		UVShift shift = water.gameObject.AddComponent<UVShift>();
		shift.xOffset = 0.25f;
		shift.autoRun = true;
	}

	// A table light: a lamp whose material the highlight controller blinks or lights.
	static TableLightEmittingItem Lamp(string name, Transform parent, float x, float z)
	{
		GameObject g = Make(name, parent);
		g.transform.position = new Vector3(x, 0.05f, z);
		g.AddComponent<MeshRenderer>().sharedMaterial = Art("light");
		g.AddComponent<MaterialHighlightController>().staticHighlightMaterial = Art("light_lit");
		return g.AddComponent<TableLightEmittingItem>();
	}

	static FlipperCapsule Flipper(string name, Transform parent, Rigidbody connectedBody, KeyCode key, float polarity, float x, float z)
	{
		Rigidbody body = Make<Rigidbody>(name, parent);
		body.transform.position = new Vector3(x, 0.3f, z);
		FlipperCapsule flipper = body.gameObject.AddComponent<FlipperCapsule>();
		flipper.connectedBody = connectedBody;
		flipper.keyCode = key;
		flipper.rotationPolarity = polarity;
		flipper.sfx = Sound("flipper", 0.3f);
		return flipper;
	}

	// A launcher shoots up the table (+z) from the bottom of its lane.
	static BallLauncher Launcher(string name, Transform parent, float x)
	{
		BallLauncher launcher = Make<ParticleSystem>(name, parent).gameObject.AddComponent<BallLauncher>();
		launcher.transform.position = new Vector3(x, 0.3f, -7f);
		launcher.sfx = Sound("launch", 1f);
		return launcher;
	}

	// A pirate: its animation clips, by name and length (the idle and sleep ones loop; Pirate1Controller
	// sets its own idle clips to play once), and its controller.
	static T Pirate<T>(string name, Transform parent, float x, params (string name, float length)[] clips) where T : Component
	{
		Animation animation = Make<Animation>(name, parent);
		animation.transform.position = new Vector3(x, 0.5f, 3f);
		foreach ((string clip, float length) in clips)
		{
			animation.AddClip(Clip(clip, length), clip);
			if (clip.Contains("idle") || clip.StartsWith("sleep")) animation[clip].wrapMode = WrapMode.Loop;
		}
		return animation.gameObject.AddComponent<T>();
	}

	// A bumper named after its event, that kicks the ball away and blinks.
	static void Bumper(Constants.GameEvents eventType, Transform parent, float x, float z)
	{
		CapsuleCollider capsule = Make<CapsuleCollider>(eventType.ToString(), parent);
		capsule.transform.position = new Vector3(x, 0.3f, z);
		capsule.gameObject.AddComponent<MeshRenderer>().sharedMaterial = Art("bumper");
		capsule.gameObject.AddComponent<MaterialHighlightController>().staticHighlightMaterial = Art("bumper_lit");
		electric_bumper_1 bumper = capsule.gameObject.AddComponent<electric_bumper_1>();
		bumper.eventType = eventType;
		bumper.sfx = Sound("bumper", 0.4f);
	}

	static void DropTarget(Constants.GameEvents eventType, float x, float z)
	{
		GenericColliderEventSender target = Target<GenericColliderEventSender>(eventType.ToString(), x, z);
		target.eventType = eventType;
		target.sfx = Sound("droptarget", 0.5f);
	}

	static T Target<T>(string name, float x, float z) where T : Component
	{
		T target = Make<T>(name);
		target.transform.position = new Vector3(x, 0.3f, z);
		return target;
	}
}
