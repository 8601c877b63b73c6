// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): the scene-loaded event and the active scene.
using System;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return new Scene { name = Engine.sceneName }; }

		public static void LoadScene(string sceneName) { Application.LoadLevel(sceneName); }

		internal static void SceneLoaded(string name)
		{
			try
			{
				sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single);
			}
			catch (Exception e)
			{
				Engine.LogException(e);
			}
		}
	}
}
