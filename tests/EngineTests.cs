using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class EngineTests : GameTest
	{
		[Fact]
		public void BallRestsOnTheBaseAndRollsRight()
		{
			Play();
			Engine.Wait(0.5f);
			Assert.Equal(4.85f, Ball.transform.position.y, 2);
			Assert.True(Ball.GetComponent<Rigidbody>().velocity.x > 0.5f);
		}

		[Fact]
		public void BaseTouchedBeforeItIsActivatedBreaks()
		{
			Play();
			Until(() => GameObject.FindGameObjectsWithTag("base").Length == 2);
			GameObject falling = GameObject.FindGameObjectsWithTag("base")[1];
			Assert.False(falling.GetComponent<baseController>().isActivated);
			falling.transform.position = Ball.transform.position + new Vector3(0.3f, 0, 0);
			Engine.Step(2);
			Assert.True(falling == null);
			Assert.Equal("broke", GameObject.FindGameObjectWithTag("Sound_SFX").GetComponent<AudioSource>().played.Last().name);
		}

		[Fact]
		public void CoroutineAndInvokeRepeatingRunOverFramesAndStopWhenCancelled()
		{
			Transform play = Obj("canvas/play").transform;
			float[] scales = Enumerable.Range(0, 200).Select(i => { Engine.Step(); return play.localScale.x; }).ToArray();
			Assert.True(scales.Max() >= 1.1f && scales.Max() < 1.12f);
			Assert.True(scales.Last() < scales.Max());

			Run("press canvas/collection");
			CanvasGroup fade = Get<CanvasGroup>("canvas/panelAllBall");
			Assert.True(fade.alpha < 0.5f);
			Engine.Wait(0.3f);
			Assert.Equal(1f, fade.alpha);
		}
	}
}
