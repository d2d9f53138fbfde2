// The host's "graphics" scene: the three graphics components on blank objects.
using UnityEngine;
using static Host.Make;

namespace Host
{
	static class GraphicsScene
	{
		public static void Build()
		{
			GameObject cube = Obj("cube", null, typeof(MeshRenderer));
			// Engine.Prefab takes the cube out of the live objects, so it is not part of the scene
			// and serves as the template handed to instancing.prefab.
			Engine.Prefab(cube);
			GPUInstancingTest instancing = Obj("instancing", null).AddComponent<GPUInstancingTest>();
			instancing.prefab = cube.transform;
			instancing.instances = 20;
			instancing.radius = 5f;

			Obj("emissive", null, typeof(MeshRenderer), typeof(EmissiveOscillator));

			GameObject tangents = Obj("tangents", null, typeof(MeshFilter), typeof(TangentSpaceVisualizer)).At(2, 0);
			// The fourth tangent has w = -1 where the other three have 1, so that corner of the
			// quad gets the opposite bitangent sign.
			tangents.GetComponent<MeshFilter>().sharedMesh = new Mesh
			{
				name = "quad",
				vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(1, 1, 0) },
				normals = new[] { -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward },
				tangents = new[] { new Vector4(1, 0, 0, 1), new Vector4(1, 0, 0, 1), new Vector4(1, 0, 0, 1), new Vector4(1, 0, 0, -1) }
			};
		}
	}
}
