using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Assets.Externals.Telriren.UnityUtils.Testing.Exceptions;
using Assets.Telriren.UnityTools.Behaviour;
using Assets.UnityTestTools.Telriren;
using Externals.Telriren.UnityUtils.Threading;
using UnityEngine.SceneManagement;

namespace Assets.Externals.Telriren.UnityUtils.Testing
{
	public interface ITestBehaviour
	{
	}

	/// <summary>
	/// A set of tests for the runner: its public [TestMethod] methods, run in the scene SceneName names
	/// (loaded beside the open ones for the run, unloaded after), or in the open scene when it names none.
	/// </summary>
	public abstract class TestBehaviour : BehaviourBase, ITestBehaviour
	{
		// Shorter than ControlsConstants.MaxClickTime, so a click held this long stays a click.
		private const float ShortWait = 0.1f;
		private const float LongWait = 0.3f;

		public string SceneName;

		private List<MethodTest> _tests;

		public List<MethodTest> Tests => _tests ?? (_tests = GetType()
			.GetMethods(BindingFlags.Public | BindingFlags.Instance)
			.Where(method => method.IsDefined(typeof(TestMethodAttribute), true))
			.Select(method => new MethodTest(this, method))
			.ToList());

		public Task LoadScene()
		{
			if (!string.IsNullOrEmpty(SceneName))
			{
				SceneManager.LoadScene(SceneName, LoadSceneMode.Additive);
			}

			Initialize();
			return Task.CompletedTask;
		}

		public Task UnloadScene()
		{
			if (!string.IsNullOrEmpty(SceneName))
			{
				SceneManager.UnloadScene(SceneName);
			}

			return Task.CompletedTask;
		}

		public virtual Task Setup(MethodInfo method)
		{
			return Task.CompletedTask;
		}

		public virtual Task TearDown(MethodInfo method)
		{
			return Task.CompletedTask;
		}

		public static Task Wait()
		{
			return Wait(ShortWait);
		}

		public static Task Wait(float seconds)
		{
			return Delay.Wait(seconds);
		}

		public static Task WaitLonger()
		{
			return Wait(LongWait);
		}

		/// <summary>
		/// Ends the running test as failed with the message.
		/// </summary>
		protected void Fail(string message)
		{
			throw new TestException(message);
		}

		/// <summary>
		/// Runs once the test scene is loaded, before the first test.
		/// </summary>
		protected abstract void Initialize();
	}
}
