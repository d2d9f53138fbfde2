// Stand-in for the Unity engine (UnityEngine): plain rendering and audio. Nothing is drawn; colours,
// materials, gizmo lines, emission and played clips are kept so that the host can show them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Keeps render and audio state as plain data for the host. A renderer's material is copied on
	/// the first read of material, and property blocks hold colour maps. Gizmo lines, emissive
	/// colours and played clips pile up in lists and in Engine.emission.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		public float aspect => Screen.width / (float)Screen.height;

		public static Camera main => Engine.live.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
	}

	public class Renderer : Component
	{
		bool ownMaterial;
		internal readonly Dictionary<string, Color> block = new Dictionary<string, Color>();

		public Material sharedMaterial { get; set; } = new Material();

		// Reading gives this renderer its own copy, so changes do not reach other renderers.
		public Material material
		{
			get
			{
				if (!ownMaterial) sharedMaterial = new Material(sharedMaterial);
				ownMaterial = true;
				return sharedMaterial;
			}
			set { sharedMaterial = value; ownMaterial = false; }
		}

		public void SetPropertyBlock(MaterialPropertyBlock properties)
		{
			block.Clear();
			foreach (var pair in properties.colors) block[pair.Key] = pair.Value;
		}

		public void GetPropertyBlock(MaterialPropertyBlock properties)
		{
			properties.colors.Clear();
			foreach (var pair in block) properties.colors[pair.Key] = pair.Value;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = Color.white;
	}

	public class Material : Object
	{
		internal readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			foreach (var pair in source.colors) colors[pair.Key] = pair.Value;
		}

		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public void SetColor(string name, Color value) => colors[name] = value;
		public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : Color.white;
	}

	public class MaterialPropertyBlock
	{
		internal readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public void SetColor(string name, Color value) => colors[name] = value;
		public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : new Color(0, 0, 0, 0);
	}

	public class Texture2D : Object
	{
		readonly Color[] pixels;
		public int width { get; }
		public int height { get; }

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		/// <summary>
		/// Out-of-range coordinates are always clamped to the edge, unlike Unity, where the
		/// texture's wrap mode, Repeat by default, can wrap them instead.
		/// </summary>
		int Index(int x, int y) => System.Math.Clamp(y, 0, height - 1) * width + System.Math.Clamp(x, 0, width - 1);
		public void SetPixel(int x, int y, Color color) => pixels[Index(x, y)] = color;
		public Color GetPixel(int x, int y) => pixels[Index(x, y)];
	}

	public class Sprite : Object
	{
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector4[] tangents { get; set; } = new Vector4[0];
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
	}

	public static class Gizmos
	{
		internal static readonly List<string> lines = new List<string>();
		public static Color color { get; set; } = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) => lines.Add($"line {from} -> {to} {color}");
	}

	public static class DynamicGI
	{
		public static void SetEmissive(Renderer renderer, Color color) => Engine.emission[renderer] = color;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public bool mute { get; set; }
		public readonly List<AudioClip> played = new List<AudioClip>();
		public void PlayOneShot(AudioClip clip) => played.Add(clip);
	}
}
