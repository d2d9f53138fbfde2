// Stand-in for the Unity engine's player loop. Not an engine class: the one static class that the
// host talks to (scenes, frames, touches, keys, prefabs, gizmos). One frame is 0.02 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;

		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float time, rate;
		}

		internal static readonly List<GameObject> live = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
		internal static readonly Dictionary<Renderer, Color> emission = new Dictionary<Renderer, Color>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static string activeScene = "", pendingScene;
		internal static bool building, online = true, quit;

		public static bool HasQuit => quit;
		public static bool Online { get => online; set => online = value; }
		public static IEnumerable<GameObject> Roots => live.Where(g => g.transform.parent == null).ToList();

		public static void RegisterScene(string name, Action builder) => builders[name] = builder;

		// Starts the host: preferences kept in this file (none: kept in memory), random draws from seed.
		public static void Start(string prefsFile, int? seed = null)
		{
			PlayerPrefs.Open(prefsFile);
			Random.generator = seed == null ? new System.Random() : new System.Random(seed.Value);
			Time.timeScale = 1f;
			Time.frames = 0;
			quit = false;
		}

		public static void LoadScene(string name)
		{
			foreach (GameObject g in live.ToList()) DestroyTree(g);
			invokes.Clear();
			coroutines.Clear();
			loading.Clear();
			destroyQueue.Clear();
			emission.Clear();
			Input.touches.Clear();
			activeScene = name;
			pendingScene = null;
			building = true;
			try { builders[name](); }
			finally { building = false; }
			foreach (GameObject root in Roots) Wake(root);
		}

		// Keeps an object that the host built out of the scene until it is instantiated.
		public static void Prefab(GameObject root)
		{
			root.inScene = false;
			live.Remove(root);
			foreach (Transform child in root.transform.children) Prefab(child.gameObject);
		}

		public static void Touch(int finger, Vector2 position) =>
			Input.touches.Add(new Touch { fingerId = finger, position = position, phase = TouchPhase.Began });

		public static void Release(int finger)
		{
			SetPhase(TouchPhase.Ended, t => t.fingerId == finger);
		}

		static void SetPhase(TouchPhase phase, Func<Touch, bool> which)
		{
			for (int i = 0; i < Input.touches.Count; i++)
			{
				Touch touch = Input.touches[i];
				if (!which(touch)) continue;
				touch.phase = phase;
				Input.touches[i] = touch;
			}
		}

		public static void PressKey(KeyCode key) => Input.keys.Add(key);

		public static void Wait(float seconds) => Step((int)Math.Round(seconds / FrameTime));

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames && !quit; i++) Frame();
		}

		public static List<string> DrawGizmos(GameObject target)
		{
			Gizmos.lines.Clear();
			SendAll(target, "OnDrawGizmos");
			return Gizmos.lines.ToList();
		}

		public static Color? Emission(Renderer renderer) => emission.TryGetValue(renderer, out Color c) ? c : (Color?)null;

		// The components of type T on the active objects of the scene.
		internal static List<T> Active<T>() where T : class => live.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

		static bool Runs(MonoBehaviour b) => !b.destroyed && b.started && b.enabled && b.gameObject.activeInHierarchy;

		// Start for the components not yet started; the host runs it too before it hands input to the scripts.
		public static void StartPending()
		{
			foreach (MonoBehaviour b in Active<MonoBehaviour>())
				if (!b.destroyed && b.awoken && !b.started && b.enabled && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Send(b, "Start");
				}
		}

		/// <summary>
		/// Each frame runs FixedUpdate and the physics step exactly once with 0.02 s, and skips
		/// both when Time.timeScale is 0; Unity instead runs as many fixed steps as the elapsed
		/// time calls for, zero or several in one frame.
		/// </summary>
		static void Frame()
		{
			Time.frames += Time.timeScale;
			// A coroutine started in this frame first resumes in the next one.
			var waiting = coroutines.ToList();
			StartPending();
			if (Time.timeScale > 0)
			{
				Time.inFixedStep = true;
				foreach (MonoBehaviour b in Active<MonoBehaviour>()) if (Runs(b)) Send(b, "FixedUpdate");
				Physics.Step(FrameTime);
				Time.inFixedStep = false;
			}
			foreach (MonoBehaviour b in Active<MonoBehaviour>()) if (Runs(b)) Send(b, "Update");
			foreach (var c in waiting.Where(coroutines.Contains))
			{
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy || !Advance(c.routine)) coroutines.Remove(c);
			}
			RunInvokes();
			foreach (MonoBehaviour b in Active<MonoBehaviour>()) if (Runs(b)) Send(b, "LateUpdate");
			Visibility();
			EndOfFrame();
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToList())
			{
				while (invokes.Contains(i) && Time.time >= i.time)
				{
					if (i.owner.destroyed) { invokes.Remove(i); break; }
					if (i.rate > 0) i.time += i.rate;
					else invokes.Remove(i);
					Call(i.owner, i.method);
				}
			}
		}

		/// <summary>
		/// A renderer counts as seen when a box of its position plus or minus half its lossy scale
		/// overlaps the main orthographic camera's view rectangle; Unity instead tests the
		/// renderer's bounds against every camera that renders it, the editor's scene view
		/// included.
		/// </summary>
		static void Visibility()
		{
			Camera camera = Camera.main;
			if (camera == null) return;
			Vector3 c = camera.transform.position;
			float h = camera.orthographicSize, w = h * camera.aspect;
			foreach (Renderer r in Active<Renderer>())
			{
				Vector3 p = r.transform.position, s = r.transform.lossyScale / 2f;
				bool inView = p.x + Math.Abs(s.x) >= c.x - w && p.x - Math.Abs(s.x) <= c.x + w && p.y + Math.Abs(s.y) >= c.y - h && p.y - Math.Abs(s.y) <= c.y + h;
				if (inView && !r.visible) SendAll(r.gameObject, "OnBecameVisible");
				r.visible = inView;
			}
		}

		static void EndOfFrame()
		{
			Input.keys.Clear();
			Input.touches.RemoveAll(t => t.phase == TouchPhase.Ended);
			SetPhase(TouchPhase.Stationary, t => t.phase == TouchPhase.Began);
			foreach (Object o in destroyQueue.ToList())
			{
				if (o is GameObject g)
				{
					g.transform.parent?.children.Remove(g.transform);
					DestroyTree(g);
				}
				else if (o is Component c && !(c is Transform))
				{
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
			destroyQueue.Clear();
			foreach (AsyncOperation operation in loading.ToList())
			{
				if (!operation.allowSceneActivation) { operation.progress = 0.9f; continue; }
				operation.progress = 1f;
				operation.isDone = true;
				pendingScene = operation.scene;
			}
			if (pendingScene != null) LoadScene(pendingScene);
		}

		static void DestroyTree(GameObject g)
		{
			g.destroyed = true;
			live.Remove(g);
			foreach (Component c in g.components) c.destroyed = true;
			foreach (Transform child in g.transform.children) DestroyTree(child.gameObject);
		}

		// Awake for every script of an active object in the scene that has not had it yet.
		internal static void Wake(GameObject g)
		{
			if (building || !g.inScene || !g.activeInHierarchy) return;
			foreach (Component c in g.components.ToList())
			{
				if (c.awoken) continue;
				c.awoken = true;
				Send(c, "Awake");
			}
			foreach (Transform child in g.transform.children.ToList()) Wake(child.gameObject);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (Advance(routine)) coroutines.Add((owner, routine));
		}

		static bool Advance(IEnumerator routine)
		{
			try { return routine.MoveNext(); }
			catch (Exception e) { Console.Error.WriteLine(e); return false; }
		}

		static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
			return methods[(type, name)] = found;
		}

		// Calls a script's method by name, as the engine does with messages; an exception is
		// written to standard error and the loop goes on.
		internal static object Call(Component target, string name, params object[] args)
		{
			MethodInfo method = Method(target.GetType(), name);
			if (method == null) return null;
			try { return method.Invoke(target, method.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); return null; }
		}

		static void Send(Component target, string message, params object[] args)
		{
			if (target is MonoBehaviour) Call(target, message, args);
		}

		internal static void SendAll(GameObject target, string message, params object[] args)
		{
			foreach (Component c in target.components.ToList()) Send(c, message, args);
		}

		internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasBuilding = building;
			building = true;
			GameObject copy = CopyTree(source, map);
			foreach (var pair in map.ToList())
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			building = wasBuilding;
			copy.name = source.name + "(Clone)";
			if (parent != null) copy.transform.SetParent(parent, false);
			if (position != null)
			{
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation;
			}
			Wake(copy);
			return (T)map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag };
			if (!source.activeSelf) copy.SetActive(false);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component made = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(made);
				map[c] = made;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
			return copy;
		}

		// Scripts keep their public fields, as the engine serializes them; engine components keep all.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			Assembly engine = typeof(Engine).Assembly;
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.IsPublic || t.Assembly == engine) f.SetValue(to, Remap(f.GetValue(from), map));
		}

		// A reference inside the copied hierarchy points at its copy; lists, arrays and dictionaries are copied.
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case Object o:
					return map.TryGetValue(o, out Object mapped) ? mapped : o;
				case Array array:
					Array arrayCopy = (Array)array.Clone();
					for (int i = 0; i < array.Length; i++) arrayCopy.SetValue(Remap(array.GetValue(i), map), i);
					return arrayCopy;
				case IDictionary dictionary when value.GetType().IsGenericType:
					IDictionary dictionaryCopy = (IDictionary)Activator.CreateInstance(value.GetType());
					foreach (DictionaryEntry e in dictionary) dictionaryCopy[e.Key] = Remap(e.Value, map);
					return dictionaryCopy;
				case IList list when value.GetType().IsGenericType:
					IList listCopy = (IList)Activator.CreateInstance(value.GetType());
					foreach (object e in list) listCopy.Add(Remap(e, map));
					return listCopy;
				default:
					return value;
			}
		}
	}
}
