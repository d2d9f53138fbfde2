/*
 * Plays the main scene through the host: each test reaches a run with Play, moves time on with
 * Engine.Wait, Step and Until, acts through commands such as "tap right" or "hold left", and reads
 * the outcome from scene objects, components and PlayerPrefs. StopNext is the step most tests
 * build on: it waits until the newest base falls, then taps once its height above the base before
 * it drops under a limit, so 0.05 gives a perfect stop and 0.35 a breaking one. Tests that need
 * rings or obstacles set the generator's percentages to 0 or 100 so the outcome does not rest on
 * chance.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class GameTests : GameTest
	{
		/// <summary>
		/// Queried afresh on each use; StopNext takes the last entry as the newest base and the one
		/// before it as the base it comes down onto.
		/// </summary>
		static GameObject[] Bases => GameObject.FindGameObjectsWithTag("base");
		static ballController Control => Ball.GetComponent<ballController>();
		static interfaceController Hud => Get<interfaceController>("Interface");

		// Waits for the next platform and stops it this far above the one before.
		static GameObject StopNext(float above = 0.05f)
		{
			// The gap is only measured once the new base is falling, so the tap lands during its
			// drop.
			Until(() => Bases.Last().GetComponent<baseController>().isFalling);
			GameObject next = Bases.Last(), previous = Bases[Bases.Length - 2];
			// The gap shrinks as the base falls; the tap comes on the first frame it is under the
			// limit, for example 0.04 with the default 0.05.
			Until(() => next.transform.position.y - previous.transform.position.y < above);
			Run("tap right");
			return next;
		}

		[Fact]
		public void RunSpawnsTheChosenBallThatTheCameraAndHudFollow()
		{
			// Ball 2 spawns as the Football prefab, and the run starts at x 0 with clouds already
			// placed and the sky at alpha 0.3.
			PlayerPrefs.SetInt("CURBALL", 2);
			Play();
			Assert.Equal("Football(Clone)", Ball.name);
			Assert.Equal(0f, Ball.transform.position.x, 1);
			int clouds = GameObject.FindGameObjectsWithTag("cloud").Length;
			Assert.True(clouds > 0);
			Color sky = Get<SpriteRenderer>("Main Camera/sky").color;
			Assert.Equal(0.3f, sky.a);

			// After 3 s the ball moves right at about 1.95 and the camera stays 3 units ahead of
			// it.
			Engine.Wait(3f);
			Assert.Equal(1.95f, Ball.GetComponent<Rigidbody>().velocity.x, 1);
			Assert.Equal(3f, Obj("Main Camera").transform.position.x - Ball.transform.position.x, 2);
			// Score is the ball's x to one decimal; height is its y with negatives shown as 0.0.
			Assert.Equal(Ball.transform.position.x.ToString("0.0"), Get<Text>("Interface/score").text);
			Assert.Equal((Mathf.Max(0, Ball.transform.position.y)).ToString("0.0"), Get<Text>("Interface/height").text);
			Assert.Equal(("+0%", "0", "51"), (Get<Text>("Interface/speed").text, Get<Text>("Interface/gemsQty").text, Get<Text>("Interface/fps").text));

			// Moving the ball 11 units on and up to y 20 for a single frame is enough to change
			// the sky colour and add clouds.
			Ball.transform.position = new Vector3(Ball.transform.position.x + 11, 20, 0);
			Engine.Step();
			Assert.NotEqual(sky.ToString(), Get<SpriteRenderer>("Main Camera/sky").color.ToString());
			Assert.True(GameObject.FindGameObjectsWithTag("cloud").Length > clouds);
		}

		[Fact]
		public void PlatformsFallAndStopPerfectOrBreak()
		{
			Play();
			GameObject second = StopNext();
			// A perfect stop puts the base at exactly 4.5, raises POWER to 1 and lights the
			// connection effect.
			Assert.Equal(4.5f, second.transform.position.y);
			Assert.Equal((1, "POWER x1"), (PlayerPrefs.GetInt("POWER"), Get<Text>("Power").text));
			Assert.True(second.transform.Find("connectionEffect").gameObject.activeSelf);
			Assert.True(second.GetComponent<baseController>().isActivated);

			// A 0.35 gap is a bad stop: POWER drops back to 0, the label empties, the base stays
			// inactive and is destroyed within 5 s with "broke" as the last sound played.
			GameObject third = StopNext(0.35f);
			Assert.Equal((0, ""), (PlayerPrefs.GetInt("POWER"), Get<Text>("Power").text));
			Assert.False(third.GetComponent<baseController>().isActivated);
			Until(() => third == null, 5);
			Assert.Equal("broke", Get<AudioSource>("Sound_SFX").played.Last().name);
		}

		[Fact]
		public void ObstaclesAndRingsAppearByChance()
		{
			Play();
			baseGenerator generator = Get<baseGenerator>("GameController");
			generator.obstacleProb = 100;
			// Only the second base stopped after the change is checked, because the first may
			// already exist when the probability is set.
			StopNext();
			Assert.True(StopNext().transform.Find("obstacle").gameObject.activeSelf);
			generator.obstacleProb = 0;
			generator.ringProb = 100;
			GameObject ringBase = StopNext();
			// With obstacles at 0 and rings at 100 the base has its obstacle hidden and a ring1
			// clone as a child.
			Assert.False(ringBase.transform.Find("obstacle").gameObject.activeSelf);
			Assert.NotNull(ringBase.transform.Find("ring1(Clone)"));
		}

		[Fact]
		public void HoldLeftJumpsAndEarlyReleaseGivesAShortHop()
		{
			Play();
			Engine.Wait(0.5f);
			Run("hold left");
			Rigidbody body = Ball.GetComponent<Rigidbody>();
			// A hold sets the upward speed to about 4.2.
			Assert.Equal(4.2f, body.velocity.y, 1);
			Engine.Wait(0.2f);
			float rising = body.velocity.y;
			Run("release left");
			// Releasing while rising cuts the speed to 30% after one frame of gravity: if rising
			// is 2.0, the result is (2.0 - 9.81 * FrameTime) * 0.3.
			Assert.Equal((rising - 9.81f * Engine.FrameTime) * 0.3f, body.velocity.y, 3);
			float falling = body.velocity.y;
			Run("hold left");
			// Holding again while falling pushes the ball down harder instead of jumping.
			Assert.True(body.velocity.y < falling);
		}

		[Fact]
		public void ThreePerfectStopsLaunchTheBallAndABaseCatchesIt()
		{
			Play();
			StopNext();
			StopNext();
			// Two perfect stops do not launch the ball; the third starts the impulse with an
			// upward speed above 3.
			Assert.False(Control.doingImpulse);
			StopNext();
			Assert.True(Control.doingImpulse);
			Assert.True(Ball.GetComponent<Rigidbody>().velocity.y > 3f);
			// Within 3 s the impulse ends on the newest base, which has stopped falling and sits
			// 0.4 below the ball.
			Until(() => !Control.doingImpulse, 3);
			GameObject catcher = Bases.Last();
			Assert.False(catcher.GetComponent<baseController>().isFalling);
			Assert.Equal(Ball.transform.position.y - 0.4f, catcher.transform.position.y, 1);
		}

		[Fact]
		public void GemsAndRingsAddToTheGems()
		{
			Play();
			Get<baseGenerator>("GameController").ringProb = 100;
			Get<baseGenerator>("GameController").obstacleProb = 0;
			StopNext();
			Transform ring = StopNext().transform.Find("ring1(Clone)").Find("ring");
			// Passing the ring brings GQTY to 5 and sets the ring's moveObject running before the
			// ring is destroyed.
			Until(() => PlayerPrefs.GetInt("GQTY") == 5, 10);
			Assert.True(ring.parent.GetComponent<moveObject>().enabled);
			Until(() => ring == null, 3);

			// Each copy of gems[1] spawned on the ball adds 5, so two copies within two frames
			// each add 10 in total and the running sum reads +10.
			GameObject gem = Bases[0].GetComponent<baseController>().gems[1];
			int before = PlayerPrefs.GetInt("GQTY");
			Object.Instantiate(gem, Ball.transform.position, Quaternion.identity);
			Engine.Step(2);
			Object.Instantiate(gem, Ball.transform.position, Quaternion.identity);
			Engine.Step(2);
			Assert.Equal((before + 10, "+10"), (PlayerPrefs.GetInt("GQTY"), Get<Text>("Interface/gemsSum").text));
			Engine.Wait(1f);
			// After a one-second gap the running sum starts over, so one more gem shows +5.
			Object.Instantiate(gem, Ball.transform.position, Quaternion.identity);
			Engine.Step(2);
			Assert.Equal("+5", Get<Text>("Interface/gemsSum").text);

			// Far into a run a base may hold ten gems.
			Control.maxCheckpoints = 1;
			Control.checkpointsReached = 9;
			// A hundred new bases give many chances for the largest count to come up; the max must
			// be exactly 10, so no base holds more than ten gems.
			GameObject[] crowded = Enumerable.Range(0, 100).Select(i => Object.Instantiate(Get<baseGenerator>("GameController").baseObject)).ToArray();
			Engine.Step();
			Assert.Equal(10, crowded.Max(b => Enumerable.Range(0, b.transform.childCount).Count(i => b.transform.GetChild(i).GetComponent<gemController>() != null)));
		}

		[Fact]
		public void GiftsGivePropulsionOrASpeedStep()
		{
			Play();
			Engine.Wait(0.5f);
			GameObject gift = Bases[0].GetComponent<baseController>().giftModel;
			System.Collections.Generic.HashSet<string> seen = new System.Collections.Generic.HashSet<string>();
			// Spawns up to 20 gifts on the ball until three different gift sprites have been seen.
			for (int i = 0; i < 20 && seen.Count < 3; i++)
			{
				int checkpoints = Control.checkpointsReached;
				Object.Instantiate(gift, Ball.transform.position, Quaternion.identity);
				Engine.Step();
				string shown = Hud.giftImage.sprite.name;
				seen.Add(shown);
				// Propulsion lights the fire child and must end within 5 s; "faster" adds one
				// checkpoint, and any other gift takes one off, never going below 0.
				if (shown == "propulsion")
				{
					Assert.True(Control.doingPropulsion && Ball.transform.Find("fire").gameObject.activeSelf);
					Until(() => !Control.doingPropulsion, 5);
				}
				else Assert.Equal(shown == "faster" ? checkpoints + 1 : System.Math.Max(0, checkpoints - 1), Control.checkpointsReached);
			}
			Assert.Equal(3, seen.Count);
		}

		[Fact]
		public void PauseStopsTimeAndTheOptionsRestartOrExit()
		{
			Play();
			// Escape pauses with timeScale 0 and the options window starting at alpha 0, so the
			// ball does not move during the wait.
			Run("key escape");
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal(0f, Get<CanvasGroup>("Interface/panelOptions/window").alpha);
			float x = Ball.transform.position.x;
			Engine.Wait(0.5f);
			Assert.Equal(x, Ball.transform.position.x);
			Assert.True(Obj("Interface/panelOptions").activeSelf);
			// A second escape closes the panel; the 0.3 s wait lets the close finish before time
			// is checked again.
			Run("key escape", "wait 0.3");
			Assert.Equal(1f, Time.timeScale);
			Assert.False(Obj("Interface/panelOptions").activeSelf);

			// Restart puts the ball back near x 0, and pausing again shows that; exit loads the
			// menu and sets timeScale back to 1.
			Run("press Interface/pause", "press Interface/panelOptions/window/restart", "press Interface/pause");
			Assert.Equal(0f, Time.timeScale);
			Assert.True(Ball.transform.position.x < 0.2f);
			Run("press Interface/panelOptions/window/exit");
			Assert.Equal("menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			Assert.Equal(1f, Time.timeScale);
		}

		[Fact]
		public void TutorialStopsTheFirstGameOnly()
		{
			// Without TUTORIAL_DONE the first run opens fase1 with time stopped and the ball held
			// at x 0.
			Run("press canvas/play", "wait 1");
			Assert.Equal(0f, Time.timeScale);
			Assert.True(Obj("Interface/panelTutorial/fase1").activeSelf && !Obj("Interface/panelTutorial/fase2").activeSelf);
			Assert.Equal(0f, Ball.transform.position.x);
			Run("press Interface/panelTutorial/fase1/next");
			Assert.True(!Obj("Interface/panelTutorial/fase1").activeSelf && Obj("Interface/panelTutorial/fase2").activeSelf);
			Run("press Interface/panelTutorial/fase2/play");
			Assert.Equal((1f, 1), (Time.timeScale, PlayerPrefs.GetInt("TUTORIAL_DONE")));
			Assert.False(Obj("Interface/panelTutorial").activeSelf);
			// After the tutorial is done, a restart does not show it again and time keeps running.
			Run("press Interface/pause", "press Interface/panelOptions/window/restart", "wait 0.1");
			Assert.False(Obj("Interface/panelTutorial").activeSelf);
			Assert.Equal(1f, Time.timeScale);
		}

		[Fact]
		public void PropsMoveSpinAndDrift()
		{
			Transform title = Obj("canvas/title").transform;
			// A moveObject with quantityMove -1 ends up with its local y between -1.1 and 0.1
			// after three seconds.
			moveObject down = new GameObject("down", typeof(moveObject)).GetComponent<moveObject>();
			down.quantityMove = -1;
			// The title rises to about 5.5 after 1.5 s, about 10.8 after 3 s, and is back near 0
			// after 6 s.
			Engine.Wait(1.5f);
			Assert.InRange(title.position.y, 5.2f, 5.8f);
			Engine.Wait(1.5f);
			Assert.InRange(title.position.y, 10.6f, 11f);
			Engine.Wait(3f);
			Assert.InRange(title.position.y, -0.2f, 0.2f);
			Assert.InRange(down.transform.localPosition.y, -1.1f, 0.1f);
			Transform play = Obj("canvas/play").transform;
			// Over 200 frames the play button's scale peaks between 1.1 and 1.12 and is below that
			// peak at the end.
			float[] scales = Enumerable.Range(0, 200).Select(i => { Engine.Step(); return play.localScale.x; }).ToArray();
			Assert.True(scales.Max() >= 1.1f && scales.Max() < 1.12f);
			Assert.True(scales.Last() < scales.Max());

			Play();
			GameObject cloud = GameObject.FindGameObjectWithTag("cloud");
			float cloudX = cloud.transform.position.x;
			GameObject gem = Object.Instantiate(Bases[0].GetComponent<baseController>().gems[0], new Vector3(50, 50, 0), Quaternion.identity);
			Engine.Wait(1f);
			// In one second a cloud drifts 0.3 to the left and a gem turns to Euler(0, 90, 0).
			Assert.Equal(cloudX - 0.3f, cloud.transform.position.x, 2);
			Assert.Equal(Quaternion.Euler(0, 90, 0).ToString(), gem.transform.rotation.ToString());

			Get<baseGenerator>("GameController").ringProb = 100;
			Get<baseGenerator>("GameController").obstacleProb = 0;
			StopNext();
			Transform ring = StopNext().transform.Find("ring1(Clone)");
			Engine.Wait(0.5f);
			// Half a second after the ring base stops, the ring's local y is between 1.1 and 1.2.
			Assert.InRange(ring.localPosition.y, 1.1f, 1.2f);
		}

		[Fact]
		public void CameraLocksUnderTheBlockerAndThenRefusesImpulses()
		{
			Play();
			// After 2.1 s the camera allows impulses; a ball at y 43 holds the camera at 41 and
			// blocks them.
			Engine.Wait(2.1f);
			Assert.True(Obj("Main Camera").GetComponent<camController>().allowImpulse());
			Ball.transform.position = new Vector3(Ball.transform.position.x, 43, 0);
			Engine.Step(2);
			Assert.Equal(41f, Obj("Main Camera").transform.position.y, 2);
			Assert.False(Obj("Main Camera").GetComponent<camController>().allowImpulse());
		}

		[Fact]
		public void SoulFallsUnderHalfTheGravity()
		{
			PlayerPrefs.SetInt("CURBALL", 10);
			Play();
			Rigidbody body = Ball.GetComponent<Rigidbody>();
			Assert.False(body.useGravity);
			Ball.transform.position = new Vector3(0, 20, 0);
			body.velocity = Vector3.zero;
			Engine.Step(10);
			// Gravity is off for ball 10, yet from rest ten steps give a speed of -9.81 * 0.5 *
			// 0.2 = -0.981, half of gravity over 0.2 s.
			Assert.Equal(-9.81f * 0.5f * 0.2f, body.velocity.y, 2);
		}
	}
}
