/*
 * Drives the menu scene through the host: first-start defaults and label language from the UI
 * culture, the ball collection with buying and choosing, the challenge grid, the rewarded video
 * with its daily limit and reset, the sound switches, the exit panel on escape and the loading bar
 * before the main scene. Each test starts on a fresh menu, and tests that change the culture or
 * the online flag put them back in finally blocks.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class MenuTests : GameTest
	{
		[Fact]
		public void FirstStartSetsDefaultsAndTranslatesLabels()
		{
			// A first start stores English, both sounds on, ball 1 owned and chosen, and three
			// rewarded videos.
			Assert.Equal(("EN", 1, 1), (PlayerPrefs.GetString("LANG"), PlayerPrefs.GetInt("Sound_SFX"), PlayerPrefs.GetInt("Sound_Music")));
			Assert.Equal((1, 1, 3), (PlayerPrefs.GetInt("B1"), PlayerPrefs.GetInt("CURBALL"), PlayerPrefs.GetInt("RWAV")));
			Assert.Equal("Tap to start!", Get<Text>("canvas/title").text);
			Assert.Equal("0.0", Get<Text>("canvas/userRecord").text);

			CultureInfo culture = CultureInfo.CurrentUICulture;
			// Deleting all preferences and reloading the menu runs the first-start setup again,
			// this time under the new culture.
			CultureInfo.CurrentUICulture = new CultureInfo("ca-ES");
			try
			{
				PlayerPrefs.DeleteAll();
				Run("scene menu");
				Assert.Equal("ES", PlayerPrefs.GetString("LANG"));
				Assert.Equal("COLECCIÓN", Get<Text>("canvas/collection/collectionLabel").text);

				// Catalan is stored as ES and gets Spanish labels; Portuguese is stored as PT, but
				// the collection label stays in English.
				CultureInfo.CurrentUICulture = new CultureInfo("pt-PT");
				PlayerPrefs.DeleteAll();
				Run("scene menu");
				Assert.Equal(("PT", "COLLECTION"), (PlayerPrefs.GetString("LANG"), Get<Text>("canvas/collection/collectionLabel").text));
			}
			finally { CultureInfo.CurrentUICulture = culture; }
		}

		[Fact]
		public void BallCollectionBrowsesBuysAndChooses()
		{
			Run("press canvas/collection");
			// The owned ball is drawn at full alpha with its marker shown; ball 8, not owned, is
			// drawn at alpha 25/255.
			Assert.Equal(1f, Get<Image>("canvas/panelAllBall/ball1").color.a);
			Assert.True(Obj("canvas/panelAllBall/ball1/selected").activeSelf);
			Assert.Equal(25 / 255f, Get<Image>("canvas/panelAllBall/ball8").color.a, 3);

			Run("press canvas/panelAllBall/ball8");
			Assert.Equal("Gotta catch 'em all", Get<Text>("canvas/panelBallDetail/requirement").text);
			Assert.Equal("500", Get<Text>("canvas/panelBallDetail/buy/price").text);
			// Ball 8 costs 500 and rates four speed bars: the fourth is yellow and the fifth is
			// grey.
			Assert.Equal((Color)new Color32(255, 210, 0, 255), Get<Image>("canvas/panelBallDetail/speed4").color);
			Assert.Equal((Color)new Color32(94, 94, 94, 255), Get<Image>("canvas/panelBallDetail/speed5").color);
			Assert.False(Obj("canvas/panelBallDetail/select").activeSelf);
			// Run would fail on this reply, so the host is called directly to check it refuses the
			// buy when there are no gems.
			Assert.Equal("cannot press canvas/panelBallDetail/buy", Host.Game.Run("press canvas/panelBallDetail/buy"));

			// The detail is opened again after the gems change; buying then takes 500 of 600 and
			// marks B8 as owned.
			PlayerPrefs.SetInt("GQTY", 600);
			Run("press canvas/panelBallDetail/back", "press canvas/panelAllBall/ball8", "press canvas/panelBallDetail/buy");
			Assert.Equal((100, 1), (PlayerPrefs.GetInt("GQTY"), PlayerPrefs.GetInt("B8")));
			Run("press canvas/panelBallDetail/select");
			Assert.Equal(8, PlayerPrefs.GetInt("CURBALL"));
			Assert.Equal("Pokeball", Get<Image>("canvas/mainBall").sprite.name);
			Assert.True(Obj("canvas/panelAllBall/ball8/selected").activeSelf);

			// Choosing ball 2, which is not owned, leaves CURBALL at 8.
			Run("press canvas/panelAllBall/ball2", "press canvas/panelBallDetail/select");
			Assert.Equal(8, PlayerPrefs.GetInt("CURBALL"));
		}

		[Fact]
		public void ChallengesUnlockAndShowTheirDetail()
		{
			// CH_D 3 opens distance challenges 1 to 3 and locks 4; CH_H 7 opens height 2 but not
			// 3; with B7 set, gotIt3 is shown in place of gift3.
			PlayerPrefs.SetInt("CH_D", 3);
			PlayerPrefs.SetInt("CH_H", 7);
			PlayerPrefs.SetInt("CH_S", 15);
			PlayerPrefs.SetInt("B7", 1);
			Run("press canvas/challenges");
			Assert.True(Get<Button>("canvas/panelChallenges/distance3/number").interactable);
			Assert.False(Get<Button>("canvas/panelChallenges/distance4/number").interactable);
			Assert.True(Obj("canvas/panelChallenges/distance4/locked").activeSelf);
			Assert.True(Get<Button>("canvas/panelChallenges/height2/number").interactable);
			Assert.False(Get<Button>("canvas/panelChallenges/height3/number").interactable);
			Assert.True(Obj("canvas/panelChallenges/gotIt3").activeSelf && !Obj("canvas/panelChallenges/gift3").activeSelf);
			Assert.False(Obj("canvas/panelChallenges/gotIt1").activeSelf);

			Run("press canvas/panelChallenges/distance1/number");
			Assert.Equal("Reach a distance of 150 meters to complete this challenge", Get<Text>("canvas/panelChallengeDetail/challengeDescription").text);
			Run("press canvas/panelChallengeDetail/cancel");
			Assert.False(Obj("canvas/panelChallengeDetail").activeSelf);
		}

		[Fact]
		public void DailyRewardedVideoGivesGemsThreeTimesADay()
		{
			// Watching the video and waiting 1.5 s gives 25 gems and spends one of the three daily
			// views.
			Run("press canvas/panelRewarded", "wait 1.5");
			Assert.Equal((25, 2), (PlayerPrefs.GetInt("GQTY"), PlayerPrefs.GetInt("RWAV")));
			Assert.True(Obj("canvas/panelRewarded").activeSelf);

			// Spending the last view hides the panel.
			PlayerPrefs.SetInt("RWAV", 1);
			Run("press canvas/panelRewarded", "wait 1.5");
			Assert.Equal((50, 0), (PlayerPrefs.GetInt("GQTY"), PlayerPrefs.GetInt("RWAV")));
			Assert.False(Obj("canvas/panelRewarded").activeSelf);

			// A last-check date one day back makes the reloaded menu restore all three views.
			PlayerPrefs.SetString("CHECKLR", DateTime.UtcNow.AddDays(-1).ToString());
			Run("scene menu");
			Assert.Equal(3, PlayerPrefs.GetInt("RWAV"));
			Assert.True(Obj("canvas/panelRewarded").activeSelf);

			// Offline the panel stays hidden; finally sets Online back so later tests are not
			// affected.
			Engine.Online = false;
			try { Run("scene menu"); }
			finally { Engine.Online = true; }
			Assert.False(Obj("canvas/panelRewarded").activeSelf);
		}

		[Fact]
		public void SoundSwitchesMuteAndUnmute()
		{
			Run("press canvas/music");
			Assert.Equal(0, PlayerPrefs.GetInt("Sound_Music"));
			Assert.True(Obj("canvas/music/off").activeSelf);
			Assert.True(Get<AudioSource>("Sound_Music").mute);
			Run("press canvas/music");
			Assert.False(Obj("canvas/music/off").activeSelf || Get<AudioSource>("Sound_Music").mute);

			// Of the four presses, only one sound reaches the SFX played list, and the sfx switch
			// ends up off.
			Run("press canvas/challenges", "press canvas/panelChallenges/back", "press canvas/sfx", "press canvas/collection");
			Assert.Single(Get<AudioSource>("Sound_SFX").played);
			Assert.True(Obj("canvas/sfx/off").activeSelf);
		}

		[Fact]
		public void EscapeTogglesTheExitPanelWhichResetsAndQuits()
		{
			Run("key escape");
			Assert.True(Obj("canvas/panelExit").activeSelf);
			Run("key escape");
			Assert.False(Obj("canvas/panelExit").activeSelf);
			// Escape does not open the exit panel while the collection is shown.
			Run("press canvas/collection", "key escape");
			Assert.False(Obj("canvas/panelExit").activeSelf);

			PlayerPrefs.SetInt("GQTY", 40);
			// Reset deletes GQTY and sets the chosen ball back to 1; yes makes the host quit.
			Run("press canvas/panelAllBall/back", "key escape", "press canvas/panelExit/reset");
			Assert.Equal((false, 1), (PlayerPrefs.HasKey("GQTY"), PlayerPrefs.GetInt("CURBALL")));
			Run("press canvas/panelExit/yes");
			Assert.True(Engine.HasQuit);
		}

		[Fact]
		public void PlayShowsTheLoadingBarThenTheMainScene()
		{
			// The loading panel shows an empty bar, and one frame later the main scene is active.
			Run("press canvas/play");
			Assert.True(Obj("canvas/panelLoading").activeSelf);
			Assert.Equal(0f, Get<Image>("canvas/panelLoading/bar").fillAmount);
			Engine.Step();
			Assert.Equal("main", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		}
	}
}
