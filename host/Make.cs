// The host's helpers for building scenes in code: objects, labels, buttons, panels and blank art.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
	static class Make
	{
		public static GameObject Obj(string name, Transform parent, params Type[] components)
		{
			GameObject g = new GameObject(name, components);
			// Passing false to SetParent keeps the new object at zero local position under its
			// parent instead of keeping its world position.
			if (parent != null) g.transform.SetParent(parent, false);
			return g;
		}

		/// <summary>
		/// For a child this position is relative to its parent; the object is returned so calls can
		/// be chained.
		/// </summary>
		public static GameObject At(this GameObject g, float x, float y, float z = 0)
		{
			g.transform.localPosition = new Vector3(x, y, z);
			return g;
		}

		public static GameObject Hidden(this GameObject g)
		{
			g.SetActive(false);
			return g;
		}

		public static Text Label(string name, Transform parent, int lang = -1)
		{
			GameObject g = Obj(name, parent, typeof(Text));
			// The default of -1 adds no language component; any value of 0 or more becomes its
			// charIndex.
			if (lang >= 0) g.AddComponent<Assets.lang>().charIndex = lang;
			return g.GetComponent<Text>();
		}

		public static Image Picture(string name, Transform parent) => Obj(name, parent, typeof(Image)).GetComponent<Image>();

		public static GameObject Button(string name, Transform parent, UnityAction onClick)
		{
			// The Image comes with the Button; Program's press command needs the Button to be
			// active in the hierarchy and interactable.
			GameObject g = Obj(name, parent, typeof(Image), typeof(Button));
			g.GetComponent<Button>().onClick.AddListener(onClick);
			return g;
		}

		// A window that fades in and out; hidden at the start. holder: the panel hidden by the fade out.
		public static GameObject Panel(string name, Transform parent, GameObject holder = null)
		{
			GameObject g = Obj(name, parent, typeof(CanvasGroup), typeof(effectsUI));
			g.GetComponent<effectsUI>().panel = holder;
			// With a holder the window stays active and the holder decides what is seen; without
			// one the window hides itself.
			return holder == null ? g.Hidden() : g;
		}

		/// <summary>
		/// These assets have a name and nothing else, enough for the scripts and for Inspect to
		/// read.
		/// </summary>
		public static Sprite Sprite(string name) => new Sprite { name = name };

		public static AudioClip Clip(string name) => new AudioClip { name = name };

		public static Material Material(string name, Color color) => new Material { name = name, color = color };

		public static void Sounds()
		{
			// Each audio object is tagged with its own name.
			Obj("Sound_SFX", null, typeof(AudioSource)).tag = "Sound_SFX";
			Obj("Sound_Music", null, typeof(AudioSource)).tag = "Sound_Music";
		}
	}
}
