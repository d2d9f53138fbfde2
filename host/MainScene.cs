// The host's "main" scene: camera, game controller, interface, power display, the initial base and
// spot, camBlocker, and the prefabs of the balls, base, gems, gift, rings and clouds.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Host.Make;

namespace Host
{
	static class MainScene
	{
		/// <summary>
		/// These materials are created once and shared by every base this class builds, the initial
		/// one and the falling prefab alike.
		/// </summary>
		static readonly Material mainMaterial = Material("baseMain", new Color(0.2f, 0.6f, 1f));
		static readonly Material secondMaterial = Material("baseSecond", new Color(0.1f, 0.3f, 0.8f));
		/// <summary>
		/// Same colour as mainMaterial at alpha 0.4; the baseMain and baseSecond children start
		/// with it, and the controller holds the two solid materials.
		/// </summary>
		static readonly Material fadedMaterial = Material("baseFaded", new Color(0.2f, 0.6f, 1f, 0.4f));

		public static void Build()
		{
			// Sounds creates the two audio objects tagged Sound_SFX and Sound_Music, the tags that
			// the sfx and music buttons pass to VolumeControl.
			Sounds();
			// This is the spot (0, 5) plus camController's offset (3, 1.5, -10);
			// camController.Start sets the position again from the ball.
			GameObject camera = Obj("Main Camera", null, typeof(Camera), typeof(camController)).At(3, 6.5f, -10);
			camera.tag = "MainCamera";
			// As a child of the camera it moves with it and always sits 5 units below the camera's
			// centre.
			Transform bottomMargin = Obj("bottomMargin", camera.transform).At(0, -5, 10).transform;
			// Local z 20 from a camera at z -10 puts the sky at world z 10, behind objects placed
			// at z 0.
			SpriteRenderer sky = Obj("sky", camera.transform, typeof(SpriteRenderer)).At(0, 0, 20).GetComponent<SpriteRenderer>();

			GameObject power = Obj("Power", null, typeof(Text), typeof(powerController));
			power.tag = "PowerController";

			// Half a unit below the spot at y 5.
			GameObject initialBase = Base(false).At(0, 4.5f);
			GameObject spot = Obj("spot", null).At(0, 5);
			// The 100000 width lets the thin blocker span any horizontal position the ball can
			// reach at height 46.
			Obj("camBlocker", null, typeof(SpriteRenderer), typeof(camBlocker)).At(0, 46).transform.localScale = new Vector3(100000, 0.1f, 1);

			GameObject controller = Obj("GameController", null, typeof(baseGenerator), typeof(backgroundController), typeof(touchController));
			controller.tag = "GameController";
			baseGenerator generator = controller.GetComponent<baseGenerator>();
			// Base(true) builds a second platform with isFalling set; every Base call also makes
			// its own gem and gift prefabs, so the initial base and this prefab do not share them.
			generator.baseObject = Prefab(Base(true));
			// Range(1, 3) gives tiers 1 to 3, so rings[0] is ring1 and rings[2] is ring3.
			generator.rings = Enumerable.Range(1, 3).Select(Ring).ToArray();

			backgroundController background = controller.GetComponent<backgroundController>();
			background.background = sky;
			background.gradientBg = Gradient();
			background.bottomMargin = bottomMargin;
			background.clouds = Enumerable.Range(1, 3).Select(Cloud).ToArray();
			// Ball prefabs are made in the order of objects.ballsList.
			background.allBalls = objects.ballsList.Select(Ball).ToArray();
			background.initialSpot = spot.transform;
			background.initialBase = initialBase;

			Interface();
		}

		static GameObject Prefab(GameObject root)
		{
			Engine.Prefab(root);
			return root;
		}

		static GameObject Base(bool falling)
		{
			// Both kinds get the tag "base", and only the name tells them apart.
			GameObject platform = Obj(falling ? "base" : "initialBase", null, typeof(BoxCollider), typeof(baseController));
			platform.tag = "base";
			platform.GetComponent<BoxCollider>().size = new Vector3(4, 0.2f, 1);
			baseController control = platform.GetComponent<baseController>();
			control.isFalling = falling;
			control.mainMaterial = mainMaterial;
			control.secondMaterial = secondMaterial;
			control.audioPerfectJoin = Clip("perfect");
			control.audioPerfectCombo = new[] { Clip("combo1"), Clip("combo2"), Clip("combo3") };
			control.audioBroke = Clip("broke");
			// Each child is tagged with its own name and starts with the faded material.
			foreach (string part in new[] { "baseMain", "baseSecond" })
			{
				GameObject g = Obj(part, platform.transform, typeof(MeshRenderer));
				g.tag = part;
				g.GetComponent<MeshRenderer>().sharedMaterial = fadedMaterial;
			}
			// The obstacle starts hidden, sitting at the right of the platform with a 0.4
			// collider.
			Obj("obstacle", platform.transform, typeof(BoxCollider), typeof(MeshRenderer)).At(0.8f, 0.3f).Hidden()
				.GetComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 1);
			Obj("connectionEffect", platform.transform).Hidden();
			// x = -1.8 + 0.4 * i gives ten slots from -1.8 (i = 0) to 1.8 (i = 9), 0.4 apart
			// across the 4-wide collider, each 0.6 above the platform.
			control.gemsPositions = Enumerable.Range(0, 10).Select(i => Obj("gemPosition" + i, platform.transform).At(-1.8f + i * 0.4f, 0.6f).transform).ToList();
			// Gem prefabs are worth 1, 5 and 10, in that order in gems.
			control.gems = new[] { 1, 5, 10 }.Select(Gem).ToArray();
			// The gift is a root object, not a child of the platform, and becomes a prefab of its
			// own.
			control.giftModel = Prefab(Obj("gift", null, typeof(MeshRenderer), typeof(giftController)));
			return platform;
		}

		static GameObject Gem(int value)
		{
			GameObject gem = Obj("gem" + value, null, typeof(MeshRenderer), typeof(gemController), typeof(rotate));
			// gemController counts a gem as reached by distance to the ball's centre, so this
			// scale only changes how it looks.
			gem.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
			gem.GetComponent<gemController>().value = value;
			gem.GetComponent<rotate>().speed = 90;
			gem.GetComponent<rotate>().mode = Axis.yForward;
			return Prefab(gem);
		}

		static GameObject Ring(int tier)
		{
			// moveObject starts disabled on the ring prefab.
			GameObject ring = Obj("ring" + tier, null, typeof(moveObject));
			ring.GetComponent<moveObject>().enabled = false;
			ring.GetComponent<moveObject>().quantityMove = 0.5f;
			Obj("effectWin", ring.transform).Hidden();
			// The collider and the hoop clip sit on the inner "ring" child, not on the root that
			// moves.
			Obj("ring", ring.transform, typeof(MeshRenderer), typeof(MeshCollider), typeof(ringController)).GetComponent<ringController>().hoopOk = Clip("hoop");
			return Prefab(ring);
		}

		static GameObject Cloud(int kind)
		{
			GameObject cloud = Obj("cloud" + kind, null, typeof(SpriteRenderer), typeof(punchController));
			cloud.tag = "cloud";
			cloud.GetComponent<punchController>().axisType = 3;
			cloud.GetComponent<punchController>().speed = 0.3f;
			return Prefab(cloud);
		}

		static GameObject Ball(balls data)
		{
			// Every ball prefab gets the tag Player, which camController, gemController,
			// giftController and touchController look up.
			GameObject ball = Obj(data.name, null, typeof(Rigidbody), typeof(SphereCollider), typeof(ballController));
			ball.tag = "Player";
			// At scale 0.5 a gem or gift is reached once the centres are closer than 0.5 units.
			ball.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			// Freezing z keeps the ball in the plane of the platforms while it moves in x and y.
			ball.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
			ball.GetComponent<ballController>().audioJump = Clip("jump");
			foreach (string child in new[] { "fire", "smoke", "soul" }) Obj(child, ball.transform).Hidden();
			// The light ball falls under a weaker gravity.
			if (data.name == "Soul") ball.AddComponent<gravityModifier>();
			return Prefab(ball);
		}

		// The sky: light blue at the bottom, dark blue at the top.
		static Texture2D Gradient()
		{
			// The texture is one pixel wide and 100 high, so only the vertical colour change
			// matters.
			Texture2D texture = new Texture2D(1, 100) { name = "sky" };
			// Dividing by 99 puts the light colour exactly at row 0 and the dark one at row 99;
			// row 49 is about halfway (0.495).
			for (int y = 0; y < 100; y++) texture.SetPixel(0, y, Color.Lerp(new Color(0.55f, 0.8f, 1f), new Color(0.05f, 0.1f, 0.3f), y / 99f));
			return texture;
		}

		static void Interface()
		{
			GameObject root = Obj("Interface", null);
			root.tag = "InterfaceController";
			Transform ui = root.transform;
			interfaceController hud = root.AddComponent<interfaceController>();
			hud.SoundClick = Clip("click");
			hud.SoundLoot = Clip("loot");
			hud.SoundWin = Clip("win");
			hud.score = Label("score", ui);
			hud.maxScore = Label("maxScore", ui);
			hud.height = Label("height", ui);
			hud.speed = Label("speed", ui);
			hud.gemsQty = Label("gemsQty", ui);
			hud.gemsSum = Label("gemsSum", ui);
			hud.fpsText = Label("fps", ui);
			hud.giftSprites = new[] { Sprite("propulsion"), Sprite("slower"), Sprite("faster") };
			hud.giftImage = Picture("gift", ui);
			Sprite[] ballSprites = objects.ballsList.Select(b => Sprite(b.name)).ToArray();
			// Index 0 is skipped: distance uses sprites 1 to 3 and challenges 4 to 6, so ballsList
			// needs at least seven entries.
			hud.distanceBalls = new[] { ballSprites[1], ballSprites[2], ballSprites[3] };
			hud.challengeBalls = new[] { ballSprites[4], ballSprites[5], ballSprites[6] };
			Button("pause", ui, hud.DoPause);

			hud.panelOptions = Obj("panelOptions", ui).Hidden();
			// Because a holder is given, the window stays active and its fade out hides
			// panelOptions, which itself starts hidden.
			Transform options = Panel("window", hud.panelOptions.transform, hud.panelOptions).transform;
			Button("resume", options, hud.DoPause);
			Button("restart", options, hud.RestartGame);
			Button("exit", options, hud.ExitGame);
			// The "off" child sits under the sfx button, and the button's lambda passes the audio
			// object's tag to VolumeControl.
			hud.sfxOff = Obj("off", Button("sfx", options, () => hud.VolumeControl("Sound_SFX")).transform);
			hud.musicOff = Obj("off", Button("music", options, () => hud.VolumeControl("Sound_Music")).transform);

			hud.panelRetry = Obj("panelRetry", ui).Hidden();
			Transform retry = Panel("window", hud.panelRetry.transform, hud.panelRetry).transform;
			GameObject question = Button("question", retry, hud.AcceptRetry);
			Label("text", question.transform, 5);
			hud.retryStuff = new[] { question, Picture("circleFill", retry).gameObject };
			// The two payment buttons differ only in the amount passed: 25 for gems, 0 for the
			// video.
			hud.payWithGems = Button("payWithGems", retry, () => hud.ConfirmPayRetry(25));
			hud.payWithVideo = Button("payWithVideo", retry, () => hud.ConfirmPayRetry(0));
			hud.cancelRetry = Button("cancel", retry, hud.CancelResurrect);

			// A title of -1 gives the panel no title label; 4 and 6 become the language index of
			// the title.
			hud.losePanel = ResultPanel("panelLose", ui, -1, hud);
			hud.winPanel = ResultPanel("panelWin", ui, 4, hud);
			hud.panelWinChallenge = ResultPanel("panelWinChallenge", ui, 6, hud);
			// This "next" button is added after the retry and exit buttons that ResultPanel
			// already made.
			Button("next", hud.panelWinChallenge.transform, hud.NextChallenge);
			hud.panelChallengeFinished = ResultPanel("panelChallengeFinished", ui, 6, hud);
			Picture("ballWon", hud.panelChallengeFinished.transform);
			Button("next", hud.panelChallengeFinished.transform, hud.ExitGame);

			hud.challengeProgress = Obj("challengeProgress", ui);
			// With a fill of 0 the bar starts empty, and ShowScreen lists it as "fill 0.00".
			Picture("progress", hud.challengeProgress.transform).fillAmount = 0;
			Label("progressNumber", hud.challengeProgress.transform);

			// The assignment stores the panel in the interface and hands its transform on in one
			// step.
			Transform ballWon = (hud.panelBallWon = Panel("panelBallWon", ui)).transform;
			Label("title", ballWon, 8);
			Picture("ballWon", ballWon);
			Label("recordText", ballWon);
			Button("accept", ballWon, hud.AcceptRewardBall);

			Transform tutorial = (hud.panelTutorial = Panel("panelTutorial", ui)).transform;
			// The two tutorial phases start hidden inside a panel that is itself hidden.
			Transform phase1 = Obj("fase1", tutorial).Hidden().transform;
			Label("jump", phase1, 13);
			Button("next", phase1, hud.TutorialFase2);
			Transform phase2 = Obj("fase2", tutorial).Hidden().transform;
			Label("stop", phase2, 14);
			Label("advice", phase2, 16);
			Button("play", phase2, hud.TutorialEnd);
		}

		/// <summary>
		/// title is a language index for the title label; a negative value leaves the panel without
		/// one.
		/// </summary>
		static GameObject ResultPanel(string name, Transform ui, int title, interfaceController hud)
		{
			GameObject panel = Panel(name, ui);
			if (title >= 0) Label("title", panel.transform, title);
			Label("score", panel.transform);
			Button("retry", panel.transform, hud.RestartGame);
			Button("exit", panel.transform, hud.ExitGame);
			return panel;
		}
	}
}
