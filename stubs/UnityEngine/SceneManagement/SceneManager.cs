// Stand-in for UnityEngine.SceneManagement: loading a scene asks the engine (Engine.cs) to unload the current
// scene's objects and have the host build the named one, at the end of the frame.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; set; }
	}

	public class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Engine.RequestScene(sceneName);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			return Engine.RequestScene(sceneName);
		}

		public static Scene GetActiveScene()
		{
			return new Scene { name = Engine.ActiveScene };
		}
	}
}
