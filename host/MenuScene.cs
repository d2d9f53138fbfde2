// The host's "menu" scene: menuController with every field it reads and a button for each handler.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Host.Make;

namespace Host
{
	static class MenuScene
	{
		public static void Build()
		{
			Sounds();
			Transform canvas = Obj("canvas", null).transform;
			menuController menu = canvas.gameObject.AddComponent<menuController>();
			menu.SoundClick = Clip("click");

			// Language index 0 is for the title, which also moves by way of positionMove.
			Label("title", canvas, 0).gameObject.AddComponent<positionMove>().porcentMove = 1;
			Button("play", canvas, menu.StartGame).AddComponent<scaleZoom>();
			menu.mainBall = Picture("mainBall", canvas);
			menu.userGems = Label("userGems", canvas);
			menu.userRecord = Label("userRecord", canvas);
			// Each of these buttons gets its panel handler first and ClickAudio second, so on a
			// click the panel opens before the sound plays.
			GameObject collection = Button("collection", canvas, menu.ShowAllBallsPanel), challengesButton = Button("challenges", canvas, menu.ShowChallengesPanel);
			Label("collectionLabel", collection.transform, 1);
			Label("challengesLabel", challengesButton.transform, 2);
			collection.GetComponent<Button>().onClick.AddListener(menu.ClickAudio);
			challengesButton.GetComponent<Button>().onClick.AddListener(menu.ClickAudio);
			menu.panelRewarded = Button("panelRewarded", canvas, menu.RequestRewardedVideo);
			menu.sfxOff = Obj("off", Button("sfx", canvas, () => menu.VolumeControl("Sound_SFX")).transform);
			menu.musicOff = Obj("off", Button("music", canvas, () => menu.VolumeControl("Sound_Music")).transform);

			GameObject all = menu.panelAllBall = Panel("panelAllBall", canvas);
			menu.ballsImages = objects.ballsList.Select(b => Sprite(b.name)).ToArray();
			menu.balls = objects.ballsList.Select(b =>
			{
				GameObject ball = Button("ball" + b.id, all.transform, () => menu.SelectBall(b.id));
				// The sprite index is id - 1, so ball ids must run from 1 up to the length of
				// ballsList, or this throws.
				ball.GetComponent<Image>().sprite = menu.ballsImages[b.id - 1];
				Obj("selected", ball.transform);
				return ball;
			}).ToArray();
			Button("back", all.transform, menu.HideAllPanels);

			// The detail panel is the one that the per-ball buttons call SelectBall on, and its
			// back button goes to the ball list.
			Transform detail = (menu.panelBallDetail = Panel("panelBallDetail", canvas)).transform;
			menu.detailsImage = Picture("image", detail);
			menu.detailsSpeedStars = Enumerable.Range(1, 5).Select(i => Picture("speed" + i, detail)).ToArray();
			menu.detailsJumpStars = Enumerable.Range(1, 5).Select(i => Picture("jump" + i, detail)).ToArray();
			menu.detailsRequirement = Label("requirement", detail);
			menu.detailsBuyButton = Button("buy", detail, menu.BuyBall);
			Label("price", menu.detailsBuyButton.transform);
			menu.detailsSelectBall = Button("select", detail, menu.ChooseBall).GetComponent<Image>();
			Button("back", detail, menu.ShowAllBallsPanel);

			Transform challenges = (menu.panelChallenges = Panel("panelChallenges", canvas)).transform;
			// Each group has five slots; with firstId 1, 6 and 11 the number buttons load
			// challenges 1–5, 6–10 and 11–15.
			GameObject[] Group(string name, int firstId) => Enumerable.Range(1, 5).Select(i =>
			{
				GameObject slot = Obj(name + i, challenges);
				Button("number", slot.transform, () => menu.LoadChallenge(firstId + i - 1));
				// Only the first slot of each group starts unlocked; the "locked" marker is active
				// on slots 2 to 5.
				Obj("locked", slot.transform).SetActive(i > 1);
				return slot;
			}).ToArray();
			menu.distanceChallenges = Group("distance", 1);
			menu.heightChallenges = Group("height", 6);
			menu.survivalChallenges = Group("survival", 11);
			for (int i = 1; i <= 3; i++)
			{
				Obj("gift" + i, challenges);
				// Each gift marker has a hidden "gotIt" partner.
				Obj("gotIt" + i, challenges).Hidden();
			}
			Button("back", challenges, menu.HideAllPanels);

			Transform challengeDetail = (menu.panelChallengeDetail = Panel("panelChallengeDetail", canvas)).transform;
			Label("challengeDescription", challengeDetail);
			Button("start", challengeDetail, menu.StartChallenge);
			Button("cancel", challengeDetail, menu.cancelChallengeDetail);

			// Unlike the other panels, this one is a plain hidden object with no fade component.
			Transform exit = (menu.panelExit = Obj("panelExit", canvas).Hidden()).transform;
			Label("question", exit, 3);
			Button("yes", exit, menu.ExitGame);
			Button("no", exit, menu.HideAllPanels);
			Button("reset", exit, menu.ClearPlayerPrefs);

			menu.panelLoading = Obj("panelLoading", canvas).Hidden();
			menu.loadLevelProgress = Picture("bar", menu.panelLoading.transform);
			// The bar starts empty.
			menu.loadLevelProgress.fillAmount = 0;
		}
	}
}
