using UnityEngine;

namespace Assets.Telriren.UnityUtils.Architecture
{
	/// <summary>
	/// A behaviour of which one instance exists: the first use of Instance creates a game object
	/// holding it, kept across scene loads.
	/// </summary>
	public abstract class SelfCreatingSingleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T _instance;

		public static T Instance
		{
			get
			{
				if (_instance == null)
				{
					var gameObject = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(gameObject);
					_instance = gameObject.AddComponent<T>();
				}
				return _instance;
			}
		}
	}
}
