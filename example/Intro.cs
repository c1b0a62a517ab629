// Level 0, the intro: the logo squares fly in and form the logo, the pirate's outro plays, then
// Scene_0_Controller loads the table. ApplicationFactory and KongregateAPI are made here and kept.
using UnityEngine;

public static partial class Levels
{
	public static void Intro()
	{
		Make<ApplicationFactory>("ApplicationFactory");
		Make<KongregateAPI>("KongregateAPI");

		Make<Camera>("MainCamera", null, "MainCamera");
		GameObject pirateCamera = Make("pirateCamera");
		pirateCamera.AddComponent<Camera>();
		pirateCamera.active = false;

		// The fade plane and the "presents" text in front of the logo.
		MeshRenderer fadePlane = Make<MeshRenderer>("fadePlane");
		fadePlane.sharedMaterial = Art("fadePlane");
		MeshRenderer fadeText = Make<MeshRenderer>("fadeText");
		fadeText.sharedMaterial = Art("fadeText");

		// The pirate of the outro: its attack clip, its body's renderer in a child.
		Animation pirate = Make<Animation>("pirateController");
		pirate.AddClip(Clip("sword_attack_1_v1", 1.5f), "sword_attack_1_v1");
		Make<MeshRenderer>("_renderer", pirate.transform).sharedMaterial = Art("pirate");
		Pirate4Controller pirateController = pirate.gameObject.AddComponent<Pirate4Controller>();

		// The 3D logo: the block that its squares are copied from, with a trail, and the 2D logo.
		BribeTroLogoSquares logo3D = Make<BribeTroLogoSquares>("logo3D");
		GameObject block = Make("block", logo3D.transform);
		block.AddComponent<MeshRenderer>().sharedMaterial = Art("block");
		block.AddComponent<TrailRenderer>().sharedMaterial = Art("trail");
		logo3D.block = block;
		logo3D.logo2D = Make("logo2D").transform;
		logo3D.fadePlane = fadePlane.gameObject;
		logo3D.fadeText = fadeText.gameObject;
		logo3D.oldParticle = new Texture2D(64, 64);
		logo3D.newParticle = new Texture2D(64, 64);

		Scene_0_Controller scene = Make<Scene_0_Controller>("Scene_0_Controller");
		scene.logo3D = logo3D;
		scene.pirateCamera = pirateCamera;
		scene.fadePlane = fadePlane.gameObject;
		scene.fadeText = fadeText.gameObject;
		scene.speech_1 = Sound("speech_1", 3f);
		scene.totugaTalesLogo = Make("totugaTalesLogo").transform;
		scene.totugaTalesLogo2 = Make("totugaTalesLogo2").transform;
		scene.pirateLight = Make<Light>("pirateLight");
		scene.pirateController = pirateController;
		logo3D.sceneController = scene;
	}
}
