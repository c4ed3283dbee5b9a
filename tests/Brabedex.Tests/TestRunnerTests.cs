using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Assets.Brabedex.Scripts.Test;
using Assets.Externals.Telriren.UnityUtils.Testing;
using Assets.Externals.Telriren.UnityUtils.Testing.Extensions;
using Assets.Telriren.UnityUtils.UnityConstants;
using Assets.UnityTestTools.Telriren;
using Externals.Telriren.UnityUtils.Testing.Util;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Brabedex.Tests
{
	/// <summary>
	/// Runs the in-game test runner scene and the small scenes it uses.
	/// </summary>
	public class TestRunnerTests : PlayerTest
	{
		private TelrirenTestRunner _runner;
		private TestItem[] _rows;

		/// <summary>
		/// Matches by GameObject name, and throws if nothing matches.
		/// </summary>
		private static T Find<T>(string name) where T : Component =>
			Object.FindObjectsOfType<T>().First(c => c.name == name);

		/// <summary>
		/// The click focuses the field, and the next frame reads the typed string.
		/// </summary>
		private static void Type(string fieldName, string text)
		{
			Click(Find<InputField>(fieldName));
			Input.SetInputString(text);
			PlayerLoop.RunFrame();
		}

		private void OpenRunner(Action<GameObject> addTests = null)
		{
			SceneManager.LoadScene("TestRunner");
			// Test behaviours are added before the first frame, so the runner lists them together
			// with the defaults.
			addTests?.Invoke(Object.FindObjectOfType<TelrirenTestRunner>().gameObject);
			PlayerLoop.RunFrame();
			_runner = Object.FindObjectOfType<TelrirenTestRunner>();
			// Sorted by test name, so indices follow the order of the labels.
			_rows = Object.FindObjectsOfType<TestItem>().Where(i => i.Test != null).OrderBy(i => i.Test.Name).ToArray();
		}

		private void Run(string button)
		{
			Click(Find<Button>(button));
			// Fails if the run is still going after the limit. The extra frame lets the labels
			// update.
			Assert.True(PlayerLoop.RunUntil(() => !_runner.IsRunning, 1000));
			PlayerLoop.RunFrame();
		}

		private string[] Labels => _rows.Select(r => r.GetComponentInChildren<Text>(true).text).ToArray();

		[Fact]
		public void RunnerListsDefaultTestsAndRunAllPassesAndFails()
		{
			OpenRunner();
			Assert.Equal(new[] { "DefaultTest:FailTest None", "DefaultTest:PassTest None" }, Labels);
			Run("RunAllButton");
			Assert.Equal(new[] { "DefaultTest:FailTest Fail: Huj", "DefaultTest:PassTest Success" }, Labels);
		}

		[Fact]
		public void RunNotSuccessRerunsOnlyTheFailed()
		{
			OpenRunner();
			// Each run of a test fires two state changes, one into Running and one into its
			// result.
			var runs = new int[2];
			_rows[0].Test.StateChangeEvent += t => runs[0]++;
			_rows[1].Test.StateChangeEvent += t => runs[1]++;
			Click(Find<Button>("RunAllButton"));
			// Locked during the run: each test runs once.
			Run("RunNotSuccessButton");
			Assert.Equal(new[] { 2, 2 }, runs);
			Run("RunNotSuccessButton");
			// Only the failed test ran again.
			Assert.Equal(new[] { 4, 2 }, runs);
			Assert.Equal(new[] { "DefaultTest:FailTest Fail: Huj", "DefaultTest:PassTest Success" }, Labels);
		}

		[Fact]
		public void SearchHidesRowsAndHiddenRowsDoNotRun()
		{
			OpenRunner();
			// The search ignores case and hides FailTest. Hidden rows are left out of Run All.
			Type("Search", "PASS");
			Assert.False(_rows[0].IsVisible);
			Assert.True(_rows[1].IsVisible);
			Run("RunAllButton");
			Assert.Equal(new[] { "DefaultTest:FailTest None", "DefaultTest:PassTest Success" }, Labels);
		}

		[Fact]
		public void StopEndsTheRunAfterTheCurrentTest()
		{
			OpenRunner();
			Click(Find<Button>("RunAllButton"));
			// Three frames in, the first test is still running.
			PlayerLoop.RunFrames(3);
			Assert.Equal(TestState.Running, _rows[0].Test.State);
			Click(Find<Button>("StopButton"));
			// Stop clears IsRunning at once, before the current test ends.
			Assert.False(_runner.IsRunning);
			// The run buttons stay locked until the stopped run has ended.
			Click(Find<Button>("RunAllButton"));
			Assert.True(PlayerLoop.RunUntil(() => _rows[0].Test.State != TestState.Running, 1000));
			PlayerLoop.RunFrames(100);
			// FailTest ends with its result, and PassTest never starts.
			Assert.Equal(new[] { "DefaultTest:FailTest Fail: Huj", "DefaultTest:PassTest None" }, Labels);
		}

		[Fact]
		public void ClearUnselectsAndRunSelectedSkipsUnselected()
		{
			OpenRunner(runner => runner.AddComponent<SceneTests>());
			Click(Find<Button>("ClearButton"));
			// With nothing selected, the Clear button offers Select All.
			Assert.Equal(TestingMessages.SelectAll, Find<Button>("ClearButton").GetComponentInChildren<Text>().text);
			// Selects PassTest only; rows sort as FailTest, PassTest, SceneIsOpen, Throws.
			Click(_rows[1].GetComponentInChildren<Toggle>());
			Assert.True(_rows[1].Test.IsEnabled);
			Run("RunSelectedButton");
			Assert.Equal(new[] { "DefaultTest:FailTest None", "DefaultTest:PassTest Success", "SceneTests:SceneIsOpen None", "SceneTests:Throws None" }, Labels);
		}

		/// <summary>
		/// SceneIsOpen passes only while the RotationTest scene is loaded. Throws fails through an
		/// exception.
		/// </summary>
		public class SceneTests : TestBehaviour
		{
			[TestMethod]
			public async Task SceneIsOpen()
			{
				await Wait();
				if (FindObjectOfType<RotationTest>() == null)
					Fail("no scene");
			}

			[TestMethod]
			public async Task Throws()
			{
				await Wait();
				throw new InvalidOperationException("boom");
			}

			protected override void Initialize()
			{
			}
		}

		[Fact]
		public void BehaviourSceneIsOpenForItsTestsAndErrorsFailThem()
		{
			SceneTests tests = null;
			OpenRunner(runner =>
			{
				tests = runner.AddComponent<SceneTests>();
				// The runner loads this scene for the tests and unloads it afterwards.
				tests.SceneName = "RotationTest";
			});
			Run("RunAllButton");
			// The exception's message becomes the fail message, and it is logged.
			Assert.Equal(new[] { TestState.Success, TestState.Fail }, tests.Tests.Select(t => t.State));
			Assert.Equal("boom", tests.Tests[1].FailMessage);
			Assert.Null(Object.FindObjectOfType<RotationTest>());
			Assert.Contains(Log, l => l == "Exception in SceneTests:Throws");
		}

		/// <summary>
		/// Adds a test that never ends and, on request, a Setup that throws. It also runs the two
		/// tests it inherits.
		/// </summary>
		public class BrokenTests : SceneTests
		{
			public bool SetupThrows;

			[TestMethod]
			public Task Hangs() => new TaskCompletionSource<bool>().Task;

			public override Task Setup(MethodInfo method) => SetupThrows ? throw new InvalidOperationException("no setup") : Task.CompletedTask;
		}

		[Fact]
		public void TestThatDoesNotEndFailsAtTheTimeout()
		{
			BrokenTests tests = null;
			OpenRunner(runner => tests = runner.AddComponent<BrokenTests>());
			// Hangs fails when the timeout passes instead of keeping the run open.
			_runner.Timeout = 0.5f;
			Run("RunAllButton");
			Assert.Equal(TestState.Fail, tests.Tests.Single(t => t.Method.Name == "Hangs").State);
		}

		[Fact]
		public void FailingSetupEndsTheRunLoggedAndUnlocksTheRunner()
		{
			OpenRunner(runner =>
			{
				var tests = runner.AddComponent<BrokenTests>();
				tests.SceneName = "RotationTest";
				tests.SetupThrows = true;
			});
			// A throwing Setup ends the run: the scene is unloaded, no test is current, and the
			// runner takes input again.
			Run("RunNotSuccessButton");
			Assert.Null(Object.FindObjectOfType<RotationTest>());
			Assert.Null(_runner.CurrentTest);
			Assert.True(_runner.GetComponentInChildren<CanvasGroup>().interactable);
			Assert.Contains(Errors, e => e.StartsWith("InvalidOperationException: no setup"));
		}

		[Theory]
		[InlineData("InputTest")]
		[InlineData("OnRectTransformChange")]
		[InlineData("PivotChanger")]
		public void TestSceneOpens(string scene)
		{
			SceneManager.LoadScene(scene);
			// Two frames give the scene's objects time to start and log any errors.
			PlayerLoop.RunFrames(2);
			Assert.NotEmpty(SceneManager.GetActiveScene().GetRootGameObjects());
			Assert.Empty(Errors);
		}

		[Fact]
		public void MouseGoesToTypedPointAndOntoTestButton()
		{
			SceneManager.LoadScene("MouseMovementTest");
			PlayerLoop.RunFrame();
			Type("XInputField", "120");
			Type("YInputField", "45");
			var move = Find<Button>("MoveButton");
			var clicks = 0;
			move.onClick.AddListener(() => clicks++);
			// Clicking Move sends the mouse to the typed point.
			PlayerLoop.Wait(new TestClicker { Button = MouseButton.Left }.SimulateClick(move));
			Assert.Equal(new Vector3(120, 45, 0), Input.mousePosition);
			// Offset by 300 in y, this click misses the button, so the count stays at 1.
			PlayerLoop.Wait(new TestClicker { Button = MouseButton.Left, Offset = new Vector2(0, 300) }.SimulateClick(move));
			Assert.Equal(1, clicks);
			var test = Find<Button>("TestButton");
			Click(test, new Vector2(30, 10));
			Assert.Equal((Vector3)test.gameObject.GetClickPosition(), Input.mousePosition);
			Assert.Empty(Errors);
		}

		[Fact]
		public void DragReachesPointerHandlers()
		{
			SceneManager.LoadScene("RaycasterTest");
			PlayerLoop.RunFrame();
			PlayerLoop.Wait(new TestDragger(Object.FindObjectOfType<RaycasterTest>(), new Vector2(50, 0), MouseButton.Left).Drag());
			Assert.Contains("HUJ!!!", Log);
			Assert.Empty(Errors);
		}

		[Fact]
		public void RenderButtonWritesPng()
		{
			var home = Path.Combine(Path.GetTempPath(), "brabedex-" + Guid.NewGuid());
			var oldHome = Environment.GetEnvironmentVariable("HOME");
			var oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
			// The desktop folder is resolved under the temporary HOME. XDG_CONFIG_HOME is cleared
			// so no config under it changes that. Both are restored in finally.
			Environment.SetEnvironmentVariable("HOME", home);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
			try
			{
				Directory.CreateDirectory(Path.Combine(home, "Desktop", "RasterizedImages"));
				var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "RasterizedImages");
				SceneManager.LoadScene("RenderTest");
				PlayerLoop.RunFrame();
				Click(Find<Button>("Button"));
				var png = File.ReadAllBytes(Path.Combine(folder, "huj.png"));
				Assert.Equal(new byte[] { 0x89, 0x50, 0x4e, 0x47, 0, 0, 1, 0x90, 0, 0, 1, 0x90 }, png.Take(4).Concat(png.Skip(16).Take(8)));
				// The render camera is removed once the image is written.
				Assert.Null(GameObject.Find("RenderCamera"));
				Assert.Empty(Errors);
			}
			finally
			{
				Environment.SetEnvironmentVariable("HOME", oldHome);
				Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig);
				Directory.Delete(home, true);
			}
		}

		[Fact]
		public void UpArrowTurnsObject()
		{
			SceneManager.LoadScene("RotationTest");
			PlayerLoop.RunFrame();
			Input.SetKey(KeyCode.UpArrow, true);
			// With UpArrow held for two frames the object is turned to 90.
			PlayerLoop.RunFrames(2);
			Assert.Equal(90, Object.FindObjectOfType<RotationTest>().transform.eulerAngles.z, 3);
			Assert.Empty(Errors);
		}

		[Fact]
		public void SceneResultsShow()
		{
			SceneManager.LoadScene("FontTest");
			// Loaded additively, so all three scenes are open together.
			SceneManager.LoadScene("ListViewTest", LoadSceneMode.Additive);
			SceneManager.LoadScene("MaskRenderTest", LoadSceneMode.Additive);
			PlayerLoop.RunFrame();
			Assert.Equal("Roboto-Regular", Find<Text>("CustomText").font.name);
			Assert.Null(Find<Text>("Text").font);
			Assert.Equal(10, Object.FindObjectOfType<ListViewTest>().transform.childCount);
			Find<Camera>("RenderCamera").Render();
			Assert.Equal(256, Find<Image>("RenderImage").sprite.texture.width);
			PlayerLoop.RunFrame();
			Assert.Empty(Errors);
		}

		[Fact]
		public void SceneLoaderAddsItsScene()
		{
			SceneManager.LoadScene("FontTest");
			var loader = new GameObject("Loader");
			// Kept inactive until SceneName is set, because Unity defers the component's Awake and
			// OnEnable until the object is active.
			loader.SetActive(false);
			loader.AddComponent<SceneLoader>().SceneName = "RotationTest";
			loader.SetActive(true);
			Assert.NotNull(Object.FindObjectOfType<RotationTest>());
			// The scene is added; FontTest stays open.
			Assert.NotNull(Object.FindObjectOfType<FontTest>());
		}
	}
}
