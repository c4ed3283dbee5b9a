using System.Linq;
using Assets.Externals.Telriren.UnityUtils.Testing.Extensions;
using Assets.UnityTestTools.Telriren;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Brabedex.Tests
{
	public class TestRunnerTests : PlayerTest
	{
		private static T Find<T>(string name) where T : Component =>
			Object.FindObjectsOfType<T>().First(c => c.name == name);

		private static void Click(Component target)
		{
			Input.SetMousePosition(target.gameObject.GetClickPosition());
			PlayerLoop.RunFrame();
			Input.SetMouseButton(0, true);
			PlayerLoop.RunFrame();
			Input.SetMouseButton(0, false);
			PlayerLoop.RunFrame();
		}

		private static TestItem[] OpenRunner()
		{
			SceneManager.LoadScene("TestRunner");
			PlayerLoop.RunFrame();
			return Object.FindObjectsOfType<TestItem>().Where(i => i.Test != null).ToArray();
		}

		private static string Label(TestItem item) => item.GetComponentInChildren<Text>().text;

		[Fact]
		public void RunnerListsDefaultTests()
		{
			var rows = OpenRunner();
			Assert.Equal(new[] { "DefaultTest:FailTest None", "DefaultTest:PassTest None" }, rows.Select(Label).OrderBy(t => t));
		}

		[Fact]
		public void RunAllPassesAndFails()
		{
			var rows = OpenRunner();
			var runner = Object.FindObjectOfType<TelrirenTestRunner>();
			Click(Find<Button>("RunAllButton"));
			Assert.True(runner.IsRunning);
			Assert.True(PlayerLoop.RunUntil(() => !runner.IsRunning, 1000));
			PlayerLoop.RunFrame();
			Assert.Equal(new[] { "DefaultTest:FailTest Fail: Huj", "DefaultTest:PassTest Success" }, rows.Select(Label).OrderBy(t => t));
		}
	}
}
