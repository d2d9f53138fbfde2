// Stand-in for the Unity engine's scene manager (UnityEngine.SceneManagement): scenes are built by
// the host's builders, registered by name in Engine, and load at the end of the frame.
namespace UnityEngine
{
	public class AsyncOperation
	{
		internal string scene;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };

		public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			AsyncOperation operation = new AsyncOperation { scene = sceneName };
			Engine.loading.Add(operation);
			return operation;
		}
	}
}
