// Stand-in for Unity's SceneManagement: scenes as lists of root objects, loaded from the layouts under Resources/Scenes.
using System.Collections.Generic;

namespace UnityEngine
{
	internal sealed class SceneData
	{
		public string Name;
		public readonly List<GameObject> Roots = new List<GameObject>();
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public struct Scene
	{
		private readonly SceneData _data;

		internal Scene(SceneData data)
		{
			_data = data;
		}


		public GameObject[] GetRootGameObjects() => _data?.Roots.ToArray() ?? new GameObject[0];
	}

	public static class SceneManager
	{
		private static readonly List<SceneData> _scenes = new List<SceneData>();
		private static SceneData _active;
		private static SceneData _dontDestroy;

		internal static SceneData ActiveData
		{
			get
			{
				if (_active == null)
				{
					_active = new SceneData { Name = "" };
					_scenes.Add(_active);
				}
				return _active;
			}
		}

		/// <summary>The roots of every loaded scene, the DontDestroyOnLoad one last.</summary>
		internal static List<GameObject> AllRoots()
		{
			var roots = new List<GameObject>();
			foreach (var scene in _scenes)
			{
				roots.AddRange(scene.Roots);
			}
			if (_dontDestroy != null)
			{
				roots.AddRange(_dontDestroy.Roots);
			}
			return roots;
		}

		internal static void MoveToDontDestroy(GameObject root)
		{
			if (root._scene == null)
			{
				return;
			}
			_dontDestroy = _dontDestroy ?? new SceneData { Name = "DontDestroyOnLoad" };
			root._scene.Roots.Remove(root);
			root._scene = _dontDestroy;
			_dontDestroy.Roots.Add(root);
		}

		internal static void ResetState()
		{
			_scenes.Clear();
			_active = null;
			_dontDestroy = null;
		}

		public static Scene GetActiveScene() => new Scene(ActiveData);

		/// <summary>Instantiates the layout Resources/Scenes/&lt;name&gt; as a new scene's roots; Single replaces the loaded scenes.</summary>
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			// The load finishes within this call: the old scenes are already destroyed and the new
			// roots exist when it returns. Unity's LoadScene finishes the load in the next frame.
			var roots = LayoutLoader.LoadResource("Scenes/" + sceneName);
			if (mode == LoadSceneMode.Single)
			{
				foreach (var scene in _scenes.ToArray())
				{
					UnloadScene(scene);
				}
			}
			var data = new SceneData { Name = sceneName };
			_scenes.Add(data);
			if (mode == LoadSceneMode.Single || _active == null)
			{
				_active = data;
			}
			foreach (var root in roots)
			{
				var map = new Dictionary<Object, Object>();
				Object.Place(Object.CloneTree(root, map), null, data);
			}
		}

		/// <summary>Destroys the scene's objects at once and removes it.</summary>
		public static void UnloadScene(string sceneName)
		{
			var data = _scenes.Find(s => s.Name == sceneName);
			if (data != null)
			{
				UnloadScene(data);
			}
		}

		private static void UnloadScene(SceneData scene)
		{
			foreach (var root in scene.Roots.ToArray())
			{
				Object.DestroyImmediate(root);
			}
			_scenes.Remove(scene);
			if (_active == scene)
			{
				_active = _scenes.Count > 0 ? _scenes[0] : null;
			}
		}
	}
}
