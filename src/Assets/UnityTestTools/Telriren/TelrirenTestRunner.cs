/*
 * A test runner with its own UI. Awake finds the buttons, the search field and the item template
 * among its children, and Start builds one TestItem for each MethodTest of every test behaviour on
 * the same object. The run buttons call RunTests, which walks the behaviours in order; for each
 * one it loads the behaviour's scene, runs Setup, Run and TearDown for each chosen test, then
 * unloads the scene, while the runner canvas stays dimmed and blocked. IsRunning locks the
 * controls, and clearing it through Stop or the stop keys ends the loops at their next check.
 * Exceptions logged from any thread during a test fail that test through FailDelayed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Assets.Externals.Telriren.UnityUtils.Testing;
using Assets.Telriren.UnityTools.Behaviour;
using Assets.Telriren.UnityTools.UnityExtensions;
using Assets.Telriren.UnityUtils.Extensions;
using Assets.Telriren.UnityUtils.InputProcessing;
using Assets.Telriren.UnityUtils.UI;
using Assets.Telriren.UnityUtils.UnityExtensions;
using Assets.Telriren.UnityUtils.UnityUtils;
using Externals.Telriren.UnityUtils.Extensions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Assets.UnityTestTools.Telriren
{
	public class TelrirenTestRunner : BehaviourBase
	{
		/// <summary>
		/// Checked every Update, and pressing it calls Stop.
		/// </summary>
		public static readonly KeyCombination StopKeys = new KeyCombination(KeyCode.Backspace, false, true, true);
		/// <summary>
		/// Canvas group alpha while a behaviour's tests run.
		/// </summary>
		private const float CanvasDisabledAlpha = 0.3f;

		private readonly List<TestBehaviour> _testBehaviours = new List<TestBehaviour>();
		private Canvas _canvas;
		private CanvasGroup _canvasGroup;
		private ButtonParts _inverseSelectionButton;
		private bool _isRunning;
		private bool _clearSelection = true;
		private Button _runAllButton;
		private Button _runNotSuccessButton;
		private Button _runSelectedButton;
		private Button _stopButton;
		private InputField _searchInput;
		private readonly List<TestItem> _testItems = new List<TestItem>();
		private TestItem _testItem;

		public MethodTest CurrentTest { get; private set; }

		/// <summary>
		/// Setting this toggles the controls: Stop is usable only while running, and the run,
		/// selection and search controls only when idle.
		/// </summary>
		public bool IsRunning
		{
			get => _isRunning;
			set
			{
				_isRunning = value;
				_inverseSelectionButton.Button.interactable = !_isRunning;
				_stopButton.interactable = _isRunning;
				_runAllButton.interactable = !_isRunning;
				_runNotSuccessButton.interactable = !_isRunning;
				_runSelectedButton.interactable = !_isRunning;
				_searchInput.interactable = !_isRunning;
			}
		}

		/// <summary>
		/// Seconds allowed for each test method, passed to MethodTest.Run.
		/// </summary>
		public float Timeout = 20;

		protected override void Awake()
		{
			_testItem = GetComponentInChildren<TestItem>(true);
			// Controls are found by object name, so the UI hierarchy must contain these names.
			_runNotSuccessButton = this.GetComponentInChildren<Button>("RunNotSuccessButton", true);
			_runNotSuccessButton.onClick.AddListener(RunNotSuccess);
			_runAllButton = this.GetComponentInChildren<Button>("RunAllButton", true);
			_runAllButton.onClick.AddListener(RunAll);
			_runSelectedButton = this.GetComponentInChildren<Button>("RunSelectedButton", true);
			_runSelectedButton.onClick.AddListener(RunSelected);
			_stopButton = this.GetComponentInChildren<Button>("StopButton", true);
			_inverseSelectionButton = this.GetComponentInChildren<ButtonParts>("ClearButton", true);
			// Without includeInactive this takes the first active InputField, which serves as the
			// search box.
			_searchInput = GetComponentInChildren<InputField>();
			_searchInput.onValueChanged.AddListener(OnSearchChange);
			_stopButton.onClick.AddListener(Stop);
			_canvas = GetComponentInChildren<Canvas>();
			_canvasGroup = GetComponentInChildren<CanvasGroup>();
			Application.quitting += OnQuitting;
			// The threaded callback also receives exceptions logged off the main thread.
			Application.logMessageReceivedThreaded += OnLogReceived;
		}

		private void OnSearchChange(string value)
		{
			// This is a case-insensitive substring filter, and an empty query shows every item;
			// for example "pass" matches "DefaultTest:PassTest".
			value = value.ToLower();
			foreach (var testItem in _testItems)
			{
				testItem.IsVisible = value.IsEmpty() || testItem.Test.Name.ToLower().Contains(value);
			}
		}

		private void OnQuitting()
		{
			ApplicationUtil.ForceQuit();
		}

		public virtual void Update()
		{
			if (StopKeys.IsPressed)
			{
				Stop();
			}
		}

		private void Stop()
		{
			// The run loops stop at their next check; the run buttons stay locked until they have.
			_isRunning = false;
			_stopButton.interactable = false;
		}

		/// <summary>
		/// While _clearSelection is true this disables every visible test, and otherwise it enables
		/// them; it then flips the flag and relabels the button to match. Hidden tests are left
		/// untouched.
		/// </summary>
		private void OnInverseSelection()
		{
			foreach (var testItem in _testItems)
			{
				if (testItem.IsVisible)
				{
					testItem.Test.IsEnabled = !_clearSelection;
				}
			}

			_clearSelection = !_clearSelection;
			_inverseSelectionButton.Text.text = _clearSelection
				? TestingMessages.Clear
				: TestingMessages.SelectAll;
		}

		private void RunSelected()
		{
			// Runs only the enabled tests; the handler cannot await the task, so it passes the
			// task to LogExceptions.
			RunTests(false).LogExceptions();
		}

		private void RunAll()
		{
			RunTests(true).LogExceptions();
		}

		private void RunNotSuccess()
		{
			// Ignores selection and reruns every visible test whose last state is not Success.
			RunTests(true, test => test.State != TestState.Success).LogExceptions();
		}

		private async Task RunTests(bool ignoreSelection, Predicate<MethodTest> predicate = null)
		{
			IsRunning = true;
			try
			{
				foreach (var behaviour in _testBehaviours)
				{
					if (behaviour.Tests.IsEmpty())
					{
						continue;
					}

					// A behaviour's scene is loaded only if at least one of its tests passes
					// ShouldRunTest.
					if (behaviour.Tests.Contains(test => ShouldRunTest(ignoreSelection, test, predicate)))
					{
						await RunBehaviourTests(behaviour, ignoreSelection, predicate);
					}

					// Checked after each behaviour so that Stop ends the run between scenes.
					if (!IsRunning)
					{
						break;
					}
				}
			}
			finally
			{
				// Restores the idle controls even if a behaviour throws.
				IsRunning = false;
			}
		}

		private async Task RunBehaviourTests(TestBehaviour behaviour, bool ignoreSelection, Predicate<MethodTest> predicate = null)
		{
			// Dims the runner UI and stops it from taking input or raycasts while this behaviour
			// runs; the finally below restores it.
			_canvasGroup.interactable = false;
			_canvasGroup.blocksRaycasts = false;
			_canvasGroup.alpha = CanvasDisabledAlpha;
			await behaviour.LoadScene().LogExceptions();
			try
			{
				// Waits one frame after the load before the first Setup.
				await NextFrame();
				foreach (var test in behaviour.Tests)
				{
					if (!IsRunning)
					{
						break;
					}

					if (ShouldRunTest(ignoreSelection, test, predicate))
					{
						// OnLogReceived fails whatever test is current here, so exceptions logged
						// during Setup are held and make the following Run fail.
						CurrentTest = test;
						try
						{
							await behaviour.Setup(test.Method);
							// If Setup or Run throws, the rest is skipped and the exception leaves
							// the loop, but the finally blocks still clear CurrentTest and unload
							// the scene.
							await test.Run(Timeout);
							await behaviour.TearDown(test.Method);
						}
						finally
						{
							CurrentTest = null;
						}
					}

					if (!IsRunning)
					{
						break;
					}
				}
			}
			finally
			{
				// Runs on a stop, a break or an exception alike.
				await behaviour.UnloadScene();
				_canvasGroup.alpha = 1;
				_canvasGroup.interactable = true;
				_canvasGroup.blocksRaycasts = true;
			}
		}

		/// <summary>
		/// Flattens the tests of every registered behaviour, in registration order.
		/// </summary>
		private IEnumerable<MethodTest> GetAllTests()
		{
			foreach (var behaviour in _testBehaviours)
			{
				foreach (var test in behaviour.Tests)
				{
					yield return test;
				}
			}
		}

		private void OnLogReceived(string condition, string stacktrace, LogType type)
		{
			// Read once: the main thread may end the test meanwhile.
			var test = CurrentTest;
			// Only exception logs count; errors and failed asserts logged as other types do not
			// fail the test.
			if (type == LogType.Exception && test != null)
			{
				test.FailDelayed(condition, stacktrace);
			}
		}

		private static bool ShouldRunTest(bool ignoreSelection, MethodTest test, Predicate<MethodTest> predicate)
		{
			// A test runs only if it is visible under the search filter, is enabled or selection
			// is ignored, and is accepted by the predicate or no predicate is given; a test hidden
			// by the search is skipped even by RunAll.
			return (test.IsEnabled || ignoreSelection) && test.View.IsVisible && predicate.IsNullOrTrue(test);
		}

		protected override void Start()
		{
			base.Start();
			// Set here, after Awake has found the controls, because the setter changes them.
			IsRunning = false;
			_inverseSelectionButton.Button.onClick.AddListener(OnInverseSelection);
			// The template stays hidden; each clone is activated after it is created under the
			// same parent.
			_testItem.gameObject.SetActive(false);
			// Only test behaviours on this same object are collected, in GetComponents order, and
			// the explicit cast throws for any ITestBehaviour that is not a TestBehaviour.
			foreach (TestBehaviour behaviour in GetComponents<ITestBehaviour>())
			{
				_testBehaviours.Add(behaviour);
				foreach (var methodTest in behaviour.Tests)
				{
					var testItem = Instantiate(_testItem.gameObject, _testItem.transform.parent).GetComponent<TestItem>();
					testItem.gameObject.SetActive(true);
					testItem.Test = methodTest;
					_testItems.Add(testItem);
				}
			}
		}
	}
}
