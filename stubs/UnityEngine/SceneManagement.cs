// Stand-in for UnityEngine.SceneManagement (engine not available here); scenes are built by builders registered with Engine.RegisterScene.
using System;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public struct Scene
	{
		string sceneName;

		internal Scene(string name)
		{
			sceneName = name;
		}

		public string name
		{
			get { return sceneName ?? ""; }
		}
	}

	public class SceneManager
	{
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene()
		{
			return Engine.activeScene;
		}

		// Loads at the start of the next frame, as Unity does.
		public static void LoadScene(string sceneName)
		{
			Engine.pendingScene = sceneName;
		}

		internal static void RaiseLoaded(Scene scene)
		{
			if (sceneLoaded == null)
				return;
			try
			{
				sceneLoaded(scene, LoadSceneMode.Single);
			}
			catch (Exception e)
			{
				Engine.Exceptions.Add(e);
				Debug.LogError(e.ToString());
			}
		}

		internal static void ClearHandlers()
		{
			sceneLoaded = null;
		}
	}
}
