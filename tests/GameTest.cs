/*
 * Base for the scene tests: it turns host commands, scene lookups and frame stepping into short
 * calls so each test reads as a script, and the assembly attribute runs tests one at a time
 * because they all drive the same static host, engine and preferences.
 */
using System;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	// Each test starts the host afresh, on the menu, with preferences kept in memory.
	public abstract class GameTest
	{
		protected GameTest() => Game.Start(null, 7);

		protected static void Run(params string[] lines)
		{
			// A command that works answers an empty string, so any other reply fails here and
			// shows the host's text.
			foreach (string line in lines) Assert.Equal("", Game.Run(line));
		}

		protected static GameObject Obj(string path) => Game.Find(path);

		protected static T Get<T>(string path) where T : class => Game.Find(path).GetComponent<T>();

		protected static GameObject Ball => GameObject.FindGameObjectWithTag("Player");

		protected static void Until(Func<bool> done, float seconds = 30)
		{
			// Steps at most seconds / FrameTime frames and stops early once done holds; the final
			// assert turns a timeout into a failure.
			for (int i = 0; i < seconds / Engine.FrameTime && !done(); i++) Engine.Step();
			Assert.True(done());
		}

		// Menu -> play, past the tutorial.
		protected static void Play()
		{
			PlayerPrefs.SetInt("TUTORIAL_DONE", 1);
			Run("press canvas/play");
			Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "main");
			Engine.Step();
		}
	}
}
