/*
 * Loads the graphics scene before each test and checks what it draws: twenty instances inside a
 * radius of 5 with distinct colours, an emission colour that goes black and white on a two-second
 * cycle, and the normal, tangent and binormal lines the host lists for each vertex.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class GraphicsTests : GameTest
	{
		public GraphicsTests() => Run("scene graphics");

		[Fact]
		public void InstancesSitWithinTheRadiusEachWithItsOwnColour()
		{
			Transform instancing = Obj("instancing").transform;
			Assert.Equal(20, instancing.childCount);
			var colours = Enumerable.Range(0, 20).Select(i =>
			{
				Transform t = instancing.GetChild(i);
				Assert.True(t.position.magnitude <= 5f);
				MaterialPropertyBlock block = new MaterialPropertyBlock();
				t.GetComponent<MeshRenderer>().GetPropertyBlock(block);
				return block.GetColor("_Color").ToString();
			});
			Assert.Equal(20, colours.Distinct().Count());
		}

		[Fact]
		public void EmissionGoesBlackAtHalfASecondAndWhiteAtOneAndAHalf()
		{
			MeshRenderer renderer = Get<MeshRenderer>("emissive");
			// Waits until the time is within 0.005 of 0.5 in its two-second cycle; emission is
			// black there and white one second later.
			Until(() => Mathf.Abs(Time.time % 2f - 0.5f) < 0.005f, 3);
			Assert.Equal(Color.black.ToString(), Engine.Emission(renderer).ToString());
			Assert.Equal(Color.black.ToString(), renderer.material.GetColor("_Emission").ToString());
			Engine.Wait(1f);
			Assert.Equal(Color.white.ToString(), Engine.Emission(renderer).ToString());
		}

		[Fact]
		public void TangentSpaceDrawsNormalTangentAndBinormalAtEachVertex()
		{
			// Twelve lines are three per vertex; the first vertex, at (2, 0, -0.01), has green
			// along -z, red along +x and blue along -y, each 0.1 long.
			string[] lines = Host.Game.Run("inspect tangents").Split('\n').Where(l => l.StartsWith("line")).ToArray();
			Assert.Equal(12, lines.Length);
			Assert.Equal("line (2.00, 0.00, -0.01) -> (2.00, 0.00, -0.11) RGBA(0.000, 1.000, 0.000, 1.000)", lines[0]);
			Assert.Equal("line (2.00, 0.00, -0.01) -> (2.10, 0.00, -0.01) RGBA(1.000, 0.000, 0.000, 1.000)", lines[1]);
			Assert.Equal("line (2.00, 0.00, -0.01) -> (2.00, -0.10, -0.01) RGBA(0.000, 0.000, 1.000, 1.000)", lines[2]);
			Assert.Equal("line (3.00, 1.00, -0.01) -> (3.00, 1.10, -0.01) RGBA(0.000, 0.000, 1.000, 1.000)", lines[11]);
		}
	}
}
