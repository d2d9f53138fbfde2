/*
 * Ends runs on purpose and checks what follows: the retry offer paid once with gems or a video,
 * the win or lose panel against the stored best score, the one-time ball rewards for distance, and
 * challenge progress, completion, ball unlocks and moving to the next challenge. Die places the
 * ball below y 0 to end a run; the optional first frame at a height lets that height count before
 * the fall.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class ResultTests : GameTest
	{
		static ballController Control => Ball.GetComponent<ballController>();

		/// <summary>
		/// With the default x of 20 the final score reads "20".
		/// </summary>
		static void Die(float x = 20f, float height = 0f)
		{
			if (height > 0)
			{
				Ball.transform.position = new Vector3(x, height, 0);
				Engine.Step();
			}
			Ball.transform.position = new Vector3(x, -1, 0);
			Engine.Step();
		}

		[Fact]
		public void DeathOffersARetryThatGemsPayForOnce()
		{
			Play();
			// A first death leaves time running, shows the retry question, stores PREVAD and keeps
			// the gems option hidden until the question is pressed.
			Die();
			Assert.True(PlayerPrefs.HasKey("PREVAD"));
			Assert.Equal(1f, Time.timeScale);
			Assert.True(Obj("Interface/panelRetry/window/question").activeInHierarchy);
			Assert.False(Obj("Interface/panelRetry/window/payWithGems").activeSelf);
			Engine.Wait(2.5f);
			// Half the circle has drained after 2.5 s; in a later test the lose panel appears
			// after 5.1 s.
			Assert.Equal(0.5f, Get<Image>("Interface/panelRetry/window/circleFill").fillAmount, 1);

			// With 30 gems the retry costs 25, leaves 5, and uses up the one retry of the run.
			PlayerPrefs.SetInt("GQTY", 30);
			Run("press Interface/panelRetry/window/question");
			Assert.True(Get<Button>("Interface/panelRetry/window/payWithGems").interactable);
			Run("press Interface/panelRetry/window/payWithGems");
			Assert.Equal((5, 1), (PlayerPrefs.GetInt("GQTY"), PlayerPrefs.GetInt("RETRYDONE")));
			Assert.True(Control.doingResurrect && Ball.transform.Find("soul").gameObject.activeSelf);
			Until(() => !Control.doingResurrect, 5);
			Assert.True(Ball.transform.position.y >= 15f && !Control.isDead);
			GameObject[] bases = GameObject.FindGameObjectsWithTag("base");
			Assert.Equal(Ball.transform.position.y - 0.4f, bases.Single().transform.position.y, 1);

			// With the retry used, a second death goes straight to the results: time stops, PREVAD
			// is kept, and the 20 m score is stored as the best.
			string shownAt = PlayerPrefs.GetString("PREVAD");
			Die();
			Assert.Equal(shownAt, PlayerPrefs.GetString("PREVAD"));
			Assert.Equal(0f, Time.timeScale);
			Assert.True(Obj("Interface/panelWin").activeSelf);
			Assert.Equal("20", Get<Text>("Interface/panelWin/score").text);
			Assert.Equal(20f, PlayerPrefs.GetFloat("MAXSCORE"));
		}

		[Fact]
		public void RetryRunsOutOrContinuesWithTheVideo()
		{
			// With 50 already stored as the best, a 20 m run ends on the lose panel and 50 stays.
			PlayerPrefs.SetFloat("MAXSCORE", 50f);
			Play();
			Die();
			Run("press Interface/panelRetry/window/question");
			Assert.False(Get<Button>("Interface/panelRetry/window/payWithGems").interactable);
			// With no gems the gems option is disabled; the video path starts the resurrection
			// after about a second.
			Run("press Interface/panelRetry/window/payWithVideo");
			Engine.Wait(1.1f);
			Assert.True(Control.doingResurrect);
			Assert.Equal(1, PlayerPrefs.GetInt("RETRYDONE"));
			Until(() => !Control.isDead, 5);

			// After a restart the next death waits out the retry countdown and then shows the lose
			// panel.
			Run("press Interface/pause", "press Interface/panelOptions/window/restart", "wait 0.1");
			Die();
			Engine.Wait(5.1f);
			Assert.True(Obj("Interface/panelLose").activeSelf);
			Assert.Equal("20", Get<Text>("Interface/panelLose/score").text);
			Assert.Equal(50f, PlayerPrefs.GetFloat("MAXSCORE"));
		}

		[Fact]
		public void BallRewardsShowOnceAndAcceptingOwnsTheBall()
		{
			Play();
			// Reaching x 510 after y 41 offers Bowling, Tennis and Football, one per accept, and
			// the last accept marks B2 to B4 as owned and goes on to the retry panel.
			Die(510, 41);
			Assert.True(Obj("Interface/panelBallWon").activeSelf);
			Assert.Equal("Bowling", Get<Image>("Interface/panelBallWon/ballWon").sprite.name);
			Assert.Equal("Congratulations! You reached more than 500 meters", Get<Text>("Interface/panelBallWon/recordText").text);
			foreach (string next in new[] { "Tennis", "Football" })
			{
				Run("press Interface/panelBallWon/accept");
				Assert.Equal(next, Get<Image>("Interface/panelBallWon/ballWon").sprite.name);
			}
			Run("press Interface/panelBallWon/accept");
			Assert.Equal((1, 1, 1), (PlayerPrefs.GetInt("B2"), PlayerPrefs.GetInt("B3"), PlayerPrefs.GetInt("B4")));
			Assert.True(Obj("Interface/panelRetry").activeSelf && !Obj("Interface/panelBallWon").activeSelf);

			// A new run at the same distance and height does not offer the balls again.
			Run("press Interface/panelRetry/window/question", "press Interface/panelRetry/window/cancel", "press Interface/panelWin/retry", "wait 0.1");
			Die(510, 41);
			Assert.False(Obj("Interface/panelBallWon").activeSelf);
		}

		[Fact]
		public void ChallengesProgressCompleteUnlockAndMoveOn()
		{
			PlayerPrefs.SetInt("TUTORIAL_DONE", 1);
			// Starting challenge 1 opens the main scene at +30% with three checkpoints; x 75 of
			// its 150 m shows 50%.
			Run("press canvas/challenges", "press canvas/panelChallenges/distance1/number", "press canvas/panelChallengeDetail/start", "wait 0.1");
			Assert.Equal(("+30%", 3), (Get<Text>("Interface/speed").text, Control.checkpointsReached));
			Ball.transform.position = new Vector3(75, 5, 0);
			Engine.Step();
			Assert.Equal("50%", Get<Text>("Interface/challengeProgress/progressNumber").text);
			Assert.Equal(0.5f, Get<Image>("Interface/challengeProgress/progress").fillAmount, 2);
			// Crossing 151 completes it, raising CH_D to 2; next moves to challenge 2 with
			// progress back at 0%.
			Ball.transform.position = new Vector3(151, 5, 0);
			Engine.Step();
			Assert.Equal(2, PlayerPrefs.GetInt("CH_D"));
			Assert.Equal("100%", Get<Text>("Interface/panelWinChallenge/score").text);
			Run("press Interface/panelWinChallenge/next", "wait 0.1");
			Assert.Equal(2, PlayerPrefs.GetInt("CHALLENGE"));
			Assert.Equal("0%", Get<Text>("Interface/challengeProgress/progressNumber").text);

			// Completing challenge 5 at x 501 raises CH_D to 6 and unlocks ball 5, shown as
			// Basket.
			PlayerPrefs.SetInt("CHALLENGE", 5);
			Run("scene main", "wait 0.1");
			Ball.transform.position = new Vector3(501, 10, 0);
			Engine.Step();
			Assert.Equal((6, 1), (PlayerPrefs.GetInt("CH_D"), PlayerPrefs.GetInt("B5")));
			Assert.Equal("Basket", Get<Image>("Interface/panelChallengeFinished/ballWon").sprite.name);

			Run("press Interface/panelChallengeFinished/next");
			Assert.Equal("menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			PlayerPrefs.SetInt("CHALLENGE", 7);
			// Challenge 7 starts with the camera 1.5 above the ball, and a run that ends after
			// climbing to y 20 shows 50% on the lose panel.
			Run("scene main", "wait 0.1");
			Assert.Equal(1.5f, Obj("Main Camera").transform.position.y - Ball.transform.position.y, 1);
			Ball.transform.position = new Vector3(20, 20, 0);
			Engine.Step();
			Die(20, 16);
			Assert.Equal("50%", Get<Text>("Interface/panelLose/score").text);
			Run("press Interface/panelLose/exit");
			// Challenge 11 ends at 10% after this death, and CH_S stays at 0.
			PlayerPrefs.SetInt("CHALLENGE", 11);
			Run("scene main", "wait 3");
			Die();
			Assert.True(Obj("Interface/panelLose").activeSelf);
			Assert.Equal("10%", Get<Text>("Interface/panelLose/score").text);
			Assert.Equal(0, PlayerPrefs.GetInt("CH_S"));
		}
	}
}
