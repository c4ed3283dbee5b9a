/*
 * On Awake, after the base setup, loads the scene named by SceneName additively, keeping any
 * scenes already loaded.
 */
using Assets.Telriren.UnityTools.Behaviour;
using UnityEngine.SceneManagement;

namespace Assets.Externals.Telriren.UnityUtils.Testing
{
	public class SceneLoader : BehaviourBase
	{
		public string SceneName;

		protected override void Awake()
		{
			base.Awake();
			SceneManager.LoadScene(SceneName, LoadSceneMode.Additive);
		}
	}
}
