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
