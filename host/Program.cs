// The host: does the engine's part for the game's scripts. It registers the scenes, starts on
// "menu" and reads one command a line from standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			// The preferences file is the argument after --prefs; without a following value it
			// falls back to player.prefs.
			int prefs = Array.IndexOf(args, "--prefs");
			Engine.Online = !args.Contains("--offline");
			Game.Start(prefs >= 0 && prefs + 1 < args.Length ? args[prefs + 1] : "player.prefs");
			string line;
			// The loop ends when Application.Quit sets HasQuit or when standard input runs out.
			while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
			{
				string output = Game.Run(line);
				// Commands that succeed return an empty string, and nothing is printed for them.
				if (output.Length > 0) Console.WriteLine(output);
			}
		}
	}

	public static class Game
	{
		/// <summary>
		/// Each side is a quarter of the way in from its edge at half height, so left falls in
		/// touchController's jump half and right in the other; Screen is read once, when the class
		/// is first used.
		/// </summary>
		static readonly Dictionary<string, Vector2> sides = new Dictionary<string, Vector2>
		{
			{ "left", new Vector2(Screen.width / 4f, Screen.height / 2f) },
			{ "right", new Vector2(Screen.width * 3 / 4f, Screen.height / 2f) }
		};

		public static void Start(string prefsFile, int? seed = null)
		{
			Engine.RegisterScene("menu", MenuScene.Build);
			Engine.RegisterScene("main", MainScene.Build);
			Engine.RegisterScene("graphics", GraphicsScene.Build);
			Engine.Start(prefsFile, seed);
			Engine.LoadScene("menu");
			// One frame after loading lets the menu's scripts run Start and a first Update.
			Engine.Step();
		}

		public static string Run(string line)
		{
			// The line is split into the command and the rest at most, so an argument keeps its
			// inner spaces.
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return "";
			string arg = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0])
			{
				case "scene":
					// Only the three scenes registered in Start are accepted.
					if (!new[] { "menu", "main", "graphics" }.Contains(arg)) return "unknown scene " + arg;
					Engine.LoadScene(arg);
					Engine.Step();
					return "";
				case "press":
					Button button = Find(arg)?.GetComponent<Button>();
					if (button == null || !button.gameObject.activeInHierarchy || !button.interactable) return "cannot press " + arg;
					// Pending Start calls run first, so the handler meets scripts that have
					// already started.
					Engine.StartPending();
					button.onClick.Invoke();
					Engine.Step();
					return "";
				case "tap":
				case "hold":
				case "release":
					// For tap, the touch is seen as Began in one frame and as Ended in the next,
					// two frames in all. hold adds the touch for one frame and leaves it down, and
					// release only ends finger 0 or 1 in one frame.
					if (!sides.ContainsKey(arg)) return "left or right";
					int finger = arg == "left" ? 0 : 1;
					if (words[0] != "release") Engine.Touch(finger, sides[arg]);
					if (words[0] == "tap") Engine.Step();
					if (words[0] != "hold") Engine.Release(finger);
					Engine.Step();
					return "";
				case "key":
					if (arg != "escape") return "unknown key " + arg;
					Engine.PressKey(KeyCode.Escape);
					Engine.Step();
					return "";
				case "wait":
					// The invariant culture makes "0.5" parse the same on every locale; Wait turns
					// seconds into 0.02 s frames, so "wait 1" runs 50 frames.
					if (!float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds)) return "wait SECONDS";
					Engine.Wait(seconds);
					return "";
				case "screen":
					return ShowScreen();
				case "inspect":
					GameObject target = Find(arg);
					return target == null ? "no object " + arg : Inspect(target);
				case "quit":
					// Application.Quit makes HasQuit true, which stops the read loop in Main.
					Application.Quit();
					return "";
				default:
					return "unknown command " + words[0];
			}
		}

		// A path of object names from a root of the scene, such as canvas/panelExit/yes.
		public static GameObject Find(string path)
		{
			string[] names = path.Split('/');
			// Among roots with the first name, active ones come first, since false sorts before
			// true in the OrderBy; each further name is searched among the direct children, and a
			// missing step gives null.
			Transform found = Engine.Roots.Where(g => g.name == names[0]).OrderBy(g => !g.activeSelf).FirstOrDefault()?.transform;
			foreach (string name in names.Skip(1)) found = found?.Find(name);
			return found?.gameObject;
		}

		static IEnumerable<(string path, GameObject g)> Active(Transform t, string path)
		{
			// An inactive object hides its whole subtree, so nothing under it is yielded.
			if (!t.gameObject.activeSelf) yield break;
			yield return (path, t.gameObject);
			for (int i = 0; i < t.childCount; i++)
				foreach (var item in Active(t.GetChild(i), path + "/" + t.GetChild(i).name)) yield return item;
		}

		static string ShowScreen()
		{
			List<string> lines = new List<string> { "scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name };
			foreach (var (path, g) in Engine.Roots.SelectMany(r => Active(r.transform, r.name)))
			{
				// Each line is added for an object that is active in the hierarchy; Text with no
				// content and images that are full are left out.
				if (g.name.StartsWith("panel")) lines.Add("panel " + path);
				if (g.GetComponent<Text>() is Text text && text.text.Length > 0) lines.Add(path + ": " + text.text);
				if (g.GetComponent<Image>() is Image image && image.fillAmount < 1f) lines.Add(path + " fill " + image.fillAmount.ToString("0.00"));
			}
			GameObject ball = GameObject.FindGameObjectWithTag("Player");
			// The first object found with the Player tag stands for the ball.
			if (ball != null) lines.Add("ball " + ball.transform.position);
			return string.Join("\n", lines);
		}

		/// <summary>
		/// These are the types that Inspect prints by value.
		/// </summary>
		static bool Plain(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(Vector3) || t == typeof(Color);

		static string Inspect(GameObject g)
		{
			Transform t = g.transform;
			List<string> lines = new List<string> { $"{g.name} tag={g.tag} active={g.activeInHierarchy} position={t.position} rotation={t.rotation} scale={t.localScale}" };
			foreach (Component c in g.GetComponents<Component>())
			{
				// Only properties declared on Component subclasses and without indexers are read,
				// which leaves out the ones of Object such as name; public fields of plain types
				// come after them.
				IEnumerable<string> state = c.GetType().GetProperties().Where(p => p.DeclaringType.IsSubclassOf(typeof(Component)) && p.GetIndexParameters().Length == 0 && Plain(p.PropertyType))
					.Select(p => p.Name + "=" + p.GetValue(c))
					.Concat(c.GetType().GetFields().Where(f => Plain(f.FieldType)).Select(f => f.Name + "=" + f.GetValue(c)));
				if (c is Renderer r)
				{
					MaterialPropertyBlock block = new MaterialPropertyBlock();
					r.GetPropertyBlock(block);
					// The material's colour and the property block's _Color are shown side by
					// side, since a script may change either one.
					state = state.Append("material=" + r.sharedMaterial.color).Append("block=" + block.GetColor("_Color"));
					if (Engine.Emission(r) is Color emission) state = state.Append("emission=" + emission);
				}
				if (c is Image image) state = state.Append("sprite=" + image.sprite?.name);
				if (c is AudioSource audio) state = state.Append("played=" + string.Join(",", audio.played.Select(a => a.name)));
				lines.Add(c.GetType().Name + " " + string.Join(" ", state));
			}
			// The gizmo lines from the object's OnDrawGizmos come after the components.
			lines.AddRange(Engine.DrawGizmos(g));
			return string.Join("\n", lines);
		}
	}
}
