/*
 * Tests of the shared Unity utility library and a few app controls, each run in the fresh world
 * and log capture that PlayerTest sets up. The private helpers build UI objects under a new
 * canvas, run work on a separate thread, and press keys by setting input and then running one
 * frame. Time passes only when a test runs frames with PlayerLoop.RunFrame or RunFrames, or waits
 * on a task with PlayerLoop.Wait. Delays, fades, animations and deferred destruction are therefore
 * counted in frames. Several tests check the Log and Errors lists that the base class fills.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Assets.Brabedex.Scripts.Building;
using Assets.Brabedex.Scripts.Constants;
using Assets.Brabedex.Scripts.UI.Controls;
using Assets.Externals.Telriren.UnityUtils.Collections;
using Assets.Externals.Telriren.UnityUtils.Events;
using Assets.Externals.Telriren.UnityUtils.GameObjects;
using Assets.Externals.Telriren.UnityUtils.Initialization;
using Assets.Externals.Telriren.UnityUtils.Platforms;
using Assets.Externals.Telriren.UnityUtils.UnityExtensions;
using Assets.Externals.Telriren.UnityUtils.Utils;
using Assets.Telriren.UnityTools.Mecanim;
using Assets.Telriren.UnityTools.UnityExtensions;
using Assets.Telriren.UnityTools.Util;
using Assets.Telriren.UnityUtils.Geometry;
using Assets.Telriren.UnityUtils.Threading;
using Assets.VRFighters.Scripts.Telriren.Geometry;
using Externals.Telriren.UnityUtils.Performance;
using Externals.Telriren.UnityUtils.Threading;
using Externals.Telriren.UnityUtils.Transformations;
using Externals.Telriren.UnityUtils.UI.Controls.Numeric;
using Externals.Telriren.UnityUtils.UI.TextInput;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Brabedex.Tests
{
	/// <summary>
	/// Each test starts from the world that the PlayerTest constructor resets, so no object, input
	/// state or scene carries over from an earlier test.
	/// </summary>
	public class LibraryTests : PlayerTest
	{
		/// <summary>
		/// RectTransform is placed first in the component list, so every object made here is a UI
		/// rect even when no other types are given.
		/// </summary>
		private static GameObject Ui(string name, Transform parent, params Type[] types)
		{
			var go = new GameObject(name, types.Prepend(typeof(RectTransform)).ToArray());
			// Passing false keeps the local position, size and scale as they are, instead of
			// adjusting them to keep the world position under the new parent.
			go.transform.SetParent(parent, false);
			return go;
		}

		/// <summary>
		/// Each call makes a separate root canvas with a GraphicRaycaster, so pointer events can
		/// reach the Graphics placed under it.
		/// </summary>
		private static Transform NewCanvas() => Ui("Canvas", null, typeof(Canvas), typeof(GraphicRaycaster)).transform;

		/// <summary>
		/// The prefab is loaded by its Resources path, and each call puts the new bar under a
		/// canvas of its own.
		/// </summary>
		private static LoadingBar NewLoadingBar() =>
			Object.Instantiate(Resources.Load<GameObject>("Prefabs/LoadingBar"), NewCanvas()).GetComponent<LoadingBar>();

		/// <summary>
		/// Blocks the calling test until the action ends on another thread; Task.Wait rethrows a
		/// failure wrapped in an AggregateException.
		/// </summary>
		private static void OnWorker(Action action)
		{
			// Its own thread; an exception fails the test instead of ending the process.
			Task.Factory.StartNew(action, CancellationToken.None, TaskCreationOptions.LongRunning, TaskScheduler.Default).Wait();
		}

		/// <summary>
		/// The key stays in the given state until it is set again, so successive calls build up a
		/// held chord; the frame lets code that reads input see the change.
		/// </summary>
		private static void Press(KeyCode key, bool pressed = true)
		{
			Input.SetKey(key, pressed);
			PlayerLoop.RunFrame();
		}

		[Fact]
		public void MultiDictionaryDropsAKeyWithItsLastValue()
		{
			// Values for one key keep their order of addition, and Entries yields one entry per
			// key-value pair: two here. Removing one value keeps the key while another value
			// remains; removing the last one drops the key and empties the map.
			var map = new MultiDictionary<string, int>();
			map.Add("a", 1);
			map.Add("a", 2);
			Assert.Equal(new[] { 1, 2 }, map["a"]);
			Assert.Equal(2, map.Entries().Count());
			map.Remove("a", 1);
			Assert.True(map.ContainsKey("a"));
			map.Remove("a", 2);
			Assert.True(map.IsEmpty);
		}

		[Fact]
		public void ClickEventsReportAMouseClick()
		{
			// The Image gives the object a Graphic for the raycaster to hit at the mouse position.
			var button = Ui("Button", NewCanvas(), typeof(Image), typeof(ClickEvents)).GetComponent<ClickEvents>();
			var events = new List<string>();
			button.DownEvent += e => events.Add("down");
			button.UpEvent += e => events.Add("up");
			button.ClickEvent += e => events.Add("click");
			// One frame runs before any input, so the button's components are running when the
			// press arrives.
			PlayerLoop.RunFrame();
			Input.SetMousePosition(button.transform.position);
			Press(KeyCode.Mouse0);
			Press(KeyCode.Mouse0, false);
			// A full press and release is expected to raise down, then up, then click, each
			// exactly once.
			Assert.Equal(new[] { "down", "up", "click" }, events);
		}

		[Fact]
		public void GameObjectActiveRestoresFlag()
		{
			var panel = new GameObject("Panel");
			panel.SetActive(false);
			// The panel is active inside the scope; once disposed, it is back to its own inactive
			// flag.
			using (new GameObjectActive(panel))
				Assert.True(panel.activeInHierarchy);
			Assert.False(panel.activeSelf);
		}

		[Fact]
		public void ChildrenAwakeThenHide()
		{
			var root = Ui("Dialogs", null);
			var dialog = Ui("Dialog", root.transform);
			var part = Ui("Part", dialog.transform);
			part.SetActive(false);
			dialog.SetActive(false);
			dialog.AddComponent<ShowChildren>();
			// The part counts as active straight after this component is added, before any frame
			// runs. A frame later the dialog is hidden again while the part keeps its active flag.
			root.AddComponent<InitializeAndHideChildren>();
			Assert.True(part.activeSelf);
			PlayerLoop.RunFrame();
			Assert.False(dialog.activeSelf);
			Assert.True(part.activeSelf);
		}

		[Fact]
		public void WindowCallsReportTheyAreMissing()
		{
			// Setting the title is expected to log exactly one error rather than throw, while
			// reading the window rect throws.
			WindowUtil.SetWindowTitle("Brabedex");
			Assert.Single(Errors);
			Assert.ThrowsAny<Exception>(() => WindowUtil.GetWindowRect());
		}

		[Fact]
		public void SceneLookupsFindObjects()
		{
			var bar = NewLoadingBar();
			var canvas = bar.transform.parent;
			var scene = SceneManager.GetActiveScene();
			Assert.Same(bar.transform.Find("Thumb").gameObject, scene.Get("Thumb"));
			Assert.Same(bar, scene.GetComponentInChildren<LoadingBar>(bar.name));
			Assert.Equal("Thumb", canvas.Get<Image>("Thumb").name);
			// A second bar gets its own canvas, and Get<LoadingBar> still returns the first one.
			NewLoadingBar();
			Assert.Same(bar, scene.Get<LoadingBar>());
			bar.gameObject.SetActive(false);
			// The canvas holds only the first bar, so once the bar is hidden no visible Image
			// remains under it.
			Assert.Null(canvas.GetVisible<Image>());
		}

		[Fact]
		public void ScrollRectScrollsByPixels()
		{
			var view = (RectTransform) Ui("View", NewCanvas(), typeof(ScrollRect)).transform;
			var content = (RectTransform) Ui("Content", view).transform;
			view.sizeDelta = new Vector2(400, 400);
			content.sizeDelta = new Vector2(400, 1000);
			var scroll = view.GetComponent<ScrollRect>();
			scroll.content = content;
			scroll.viewport = view;
			// The content is 1000 high in a 400 view, which leaves a 600-pixel range. Centred by
			// default, it starts at 0.5; 60 pixels add 0.1, giving 0.6.
			scroll.Scroll(60, Axis.Y);
			Assert.Equal(0.6f, scroll.Value().y, 4);
			// A scroll larger than the remaining range stops at 1.
			scroll.Scroll(new Vector2(0, 1000));
			Assert.Equal(1, scroll.Value().y, 4);
		}

		[Fact]
		public void CanvasUtilReadsTheCanvas()
		{
			var canvas = NewCanvas().GetComponent<Canvas>();
			canvas.scaleFactor = 2;
			CanvasUtil.Initialize(canvas);
			Input.SetMousePosition(new Vector3(30, 40));
			Assert.True(CanvasUtil.IsOverlay);
			// For this overlay canvas the mouse position comes back unchanged, whatever the scale
			// factor.
			Assert.Equal(new Vector3(30, 40), CanvasUtil.MousePosition);
			Assert.Equal(0.02f, CanvasUtil.PixelSize, 5);
		}

		[Fact]
		public void DebugUtilLogsFailedAsserts()
		{
			DebugUtil.Assert(false, "broken");
			DebugUtil.Assert(false);
			// Only the failed assert that has a message adds a line to the log; the one without a
			// message adds nothing.
			Assert.Equal(new[] { "broken" }, Log);
		}

		[Fact]
		public void OpacityKeepsTheColour()
		{
			var image = Ui("Image", NewCanvas(), typeof(Image)).GetComponent<Image>();
			image.color = new Color(1, 0.5f, 0);
			image.SetOpacity(0.25f);
			// Only alpha changes; red, green and blue keep their values.
			Assert.Equal(new Color(1, 0.5f, 0, 0.25f), image.color);
		}

		[Fact]
		public void WorkerCallsRunOnMainThread()
		{
			// Null means the action has not run yet; it becomes true or false only when the action
			// runs.
			bool? onMain = null;
			// As in a new process, where no main thread is seen yet: the start opens Main and, asked
			// to quit, runs no frame.
			typeof(MainThread).GetField("_context", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			Application.Quit();
			OnWorker(() => Player.Program.Main(new string[0]));
			// The action is queued from a worker thread, and it still has not run when the worker
			// call returns.
			OnWorker(() => ((Action) (() => onMain = MainThread.IsMainThread)).InvokeInMainThread());
			Assert.Null(onMain);
			// Running one frame executes the queued action, and it reports that it ran on the main
			// thread.
			PlayerLoop.RunFrame();
			Assert.True(onMain);
			Task<bool> failing = null;
			OnWorker(() => failing = ActionExtensions.ToMainThread<bool>(() => throw new InvalidOperationException()));
			// PlayerLoop.Wait rethrows the action's own exception type, not a wrapper around it.
			Assert.Throws<InvalidOperationException>(() => PlayerLoop.Wait(failing));
		}

		[Fact]
		public void RandomItemReachesEveryItem()
		{
			var items = new[] { 1, 2, 3 };
			// 300 draws over three items make a run that misses any one item a chance of
			// (2/3)^300, so all three are expected to appear.
			Assert.Equal(items, Enumerable.Range(0, 300).Select(i => items.RandomItem()).Distinct().OrderBy(i => i));
		}

		[Fact]
		public void GameObjectHelpers()
		{
			var panel = Ui("Panel", null, typeof(CanvasGroup));
			var field = Ui("Field", panel.transform);
			// ForceComponent returns the CanvasGroup already present rather than adding a second
			// one.
			Assert.Same(panel.GetComponent<CanvasGroup>(), panel.ForceComponent<CanvasGroup>());
			Assert.True(field.IsInteractable());
			panel.GetComponent<CanvasGroup>().interactable = false;
			Assert.False(field.IsInteractable());
			EventSystem.current.SetSelectedGameObject(field);
			// Focus counts for the panel because the selected object is its child; an unrelated
			// object reports no focused child.
			Assert.True(panel.IsChildHasFocus());
			Assert.False(Ui("Other", null).IsChildHasFocus());
			panel.DestroyAllChildren();
			// Unity defers Destroy to the end of the frame, so the child count drops to zero only
			// after a frame.
			PlayerLoop.RunFrame();
			Assert.Equal(0, panel.transform.childCount);
		}

		/// <summary>
		/// Records the Animator once for each call to Initialize, so the test can count
		/// initialisations.
		/// </summary>
		private class OpenState : AnimationControllerBehaviour
		{
			public readonly List<Animator> Initialized = new List<Animator>();

			public override void Initialize() => Initialized.Add(Animator);
		}

		[Fact]
		public void AnimatorHelpersFollowState()
		{
			var state = ScriptableObject.CreateInstance<OpenState>();
			var animator = new GameObject("Dialog", typeof(Animator)).GetComponent<Animator>();
			animator.runtimeAnimatorController = new RuntimeAnimatorController
			{
				animationClips = new[] { new AnimationClip { name = "Open", length = 2 } },
				behaviours = { state }
			};
			Assert.Same(state, animator.gameObject.GetAnimatorBehaviour<OpenState>());
			animator.Play("Open");
			animator.Play("Open");
			// Playing the state twice initialises the behaviour only once for this animator.
			Assert.Equal(new[] { animator }, state.Initialized);
			PlayerLoop.RunFrames(60);
			// The clip is playing and no transition is under way, so there is no next animation
			// name.
			Assert.Equal(("Open", null), (animator.GetCurrentAnimationName(), animator.GetNextAnimationName()));
			Assert.Equal(1, animator.GetCurrentAnimatorStateInfo(0).Time(), 3);
			// After 60 frames the 2-long clip is at time 1 and not finished; 61 more frames take
			// it past its end.
			Assert.False(animator.IsAnimationFinished("Open"));
			PlayerLoop.RunFrames(61);
			Assert.True(animator.IsAnimationFinished("Open"));
		}

		[Fact]
		public void QuaternionHelpers()
		{
			var look = Quaternion.identity.ChangeLookDirection(Vector3.right);
			// Unity's == on vectors and quaternions tolerates small float error, which exact
			// Assert.Equal would not.
			Assert.True(look * Vector3.forward == Vector3.right);
			Assert.True(Quaternion.identity.RotateTowards(look, 30) == Quaternion.Euler(0, 30, 0));
			var clamped = Quaternion.Euler(90, 0, 0).ClampAroundXAxis(-60, 60);
			// The 90° X rotation is limited to 60°. The result is expected with w scaled to 1, so
			// x is tan(30°), half of the clamped angle, instead of sin(30°).
			Assert.True(clamped.ToVector4() == new Vector4(Mathf.Tan(30 * Mathf.Deg2Rad), 0, 0, 1));
		}

		[Fact]
		public void MeshesOfActiveChildrenSwitch()
		{
			var model = Ui("Model", null, typeof(MeshRenderer));
			var part = Ui("Part", model.transform, typeof(MeshRenderer));
			var hidden = Ui("Hidden", model.transform, typeof(MeshRenderer));
			hidden.SetActive(false);
			RenderingUtil.SetChildrenMeshEnabled(model.transform, false);
			// The root and the active child are switched off, while the inactive child keeps its
			// renderer enabled.
			Assert.Equal(new[] { false, false, true }, new[] { model, part, hidden }.Select(o => o.GetComponent<MeshRenderer>().enabled));
		}

		[Fact]
		public void DelayWaitsTheFramesOfItsTime()
		{
			// One frame runs first, so the start count is read after the loop is already running.
			PlayerLoop.RunFrame();
			var start = Time.frameCount;
			async Task<int> Run()
			{
				await Delay.Wait(0.1f);
				return Time.frameCount;
			}
			// A 0.1-second delay is expected to finish exactly six frames after the start.
			Assert.Equal(start + 6, PlayerLoop.Wait(Run()));
		}

		[Fact]
		public void TimeLimitYieldsOnlyWhenSpent()
		{
			var limit = new NextFrameTimeLimit(TimeSpan.FromMilliseconds(500));
			var first = limit.CheckTimeLimit();
			// The first check yields to the next frame, while a second check straight after it
			// completes at once.
			Assert.False(first.IsCompleted);
			Assert.True(limit.CheckTimeLimit().IsCompleted);
			PlayerLoop.Wait(first);
			Thread.Sleep(600);
			// The wait lets a frame pass; sleeping 600 ms then spends more than the 500 ms budget,
			// so the next check yields again.
			Assert.False(limit.CheckTimeLimit().IsCompleted);
		}

		[Fact]
		public void CornersFollowRectOnRefresh()
		{
			var panel = (RectTransform) Ui("Panel", NewCanvas()).transform;
			panel.sizeDelta = new Vector2(200, 100);
			var center = panel.position;
			var corners = new RectTransformCorners(panel);
			// The panel is 200 by 100 and centred, so its top-right anchor lies half the size,
			// (100, 50), from the centre.
			Assert.True(corners.GetAnchorPosition(Vector2.one, true) == center + new Vector3(100, 50));
			panel.position += new Vector3(10, 0);
			Assert.True(corners.GetAnchorPosition(Vector2.zero, false) == center - new Vector3(100, 50));
			// With false the corners are not refreshed and still give the old spot; with true they
			// follow the 10-unit move: -(100, 50) + (10, 0) = -(90, 50).
			Assert.True(corners.GetAnchorPosition(Vector2.zero, true) == center - new Vector3(90, 50));
		}

		[Fact]
		public void StaticPositionHoldsItsPlace()
		{
			var parent = Ui("Parent", null).transform;
			var world = Ui("World", parent, typeof(StaticPosition)).transform;
			var local = Ui("Local", parent).transform;
			local.gameObject.SetActive(false);
			// The Container is set while the object is inactive, so it is already in place when
			// activation runs the component's Awake and OnEnable.
			local.gameObject.AddComponent<StaticPosition>().Container = parent;
			local.gameObject.SetActive(true);
			parent.position = new Vector3(50, 0, 0);
			PlayerLoop.RunFrame();
			// When the parent moves to x 50, the plain StaticPosition keeps its world x at 0,
			// while the one with the parent as Container moves along to 50.
			Assert.Equal((0f, 50f), (world.position.x, local.position.x));
		}

		[Fact]
		public void TextInputWidensToText()
		{
			var field = Ui("Field", NewCanvas(), typeof(InputField));
			var text = (RectTransform) Ui("Text", field.transform, typeof(Text)).transform;
			var input = field.GetComponent<InputField>();
			input.textComponent = text.GetComponent<Text>();
			input.text = "abcd";
			field.AddComponent<TextInputFitter>();
			PlayerLoop.RunFrame();
			// Four characters give a width of 28 once a frame has run; eight give 56, so the width
			// grows with the text.
			Assert.Equal(28, text.rect.width);
			input.text = "abcdefgh";
			PlayerLoop.RunFrame();
			Assert.Equal(56, text.rect.width);
		}

		[Fact]
		public void IntStepperRoundsAndKeepsItsNumber()
		{
			var stepper = Ui("Stepper", NewCanvas(), typeof(InputField), typeof(IntNumericStepper)).GetComponent<IntNumericStepper>();
			var input = stepper.GetComponent<InputField>();
			var events = new List<string>();
			stepper.ValueChangeEvent += s => events.Add("change " + s.Value);
			stepper.ValueChangeEndEvent += s => events.Add("end " + s.Value);
			input.ActivateInputField();
			input.text = "2.6";
			input.text = "abc";
			input.DeactivateInputField();
			// Text that is not a number does not replace the last number, and ending the edit
			// rounds 2.6 to 3.
			Assert.Equal("3", input.text);
			stepper.Max = 2;
			Assert.Equal("2", input.text);
			// The expected events are change then end for each value, first for the rounded 3 and
			// then for the clamp to the new Max of 2.
			Assert.Equal(new[] { "change 3", "end 3", "change 2", "end 2" }, events);
		}

		[Fact]
		public void FrameRateDropsInTheBackground()
		{
			var switcher = new GameObject("Performance", typeof(BackgroundFPSSwitcher)).GetComponent<BackgroundFPSSwitcher>();
			PlayerLoop.SendApplicationFocus(false);
			// Losing focus sets the target frame rate to 1 and turns vSync off.
			Assert.Equal((1, 0), (Application.targetFrameRate, QualitySettings.vSyncCount));
			using (new FPSSwitcherEnabler(switcher, false))
				Assert.Equal((-1, 1), (Application.targetFrameRate, QualitySettings.vSyncCount));
			Assert.Equal(1, Application.targetFrameRate);
		}

		[Fact]
		public void ExcludeFoldersHidesAndRestores()
		{
			var root = Directory.CreateTempSubdirectory("brabedex").FullName;
			IEnumerable<string> Names() => Directory.GetDirectories(root).Select(Path.GetFileName).OrderBy(n => n);
			try
			{
				// The trailing slash shows that a folder given with a closing separator is handled
				// too.
				var tests = Directory.CreateDirectory(Path.Combine(root, "Tests")).FullName + "/";
				using (new ExcludeFolders(Directory.CreateDirectory(Path.Combine(root, "Editor")).FullName, tests))
					Assert.Equal(new[] { ".Editor", ".Tests" }, Names());
				Assert.Equal(new[] { "Editor", "Tests" }, Names());
			}
			finally
			{
				// The temporary root is removed even when an assertion fails.
				Directory.Delete(root, true);
			}
		}

		[Fact]
		public void LoadingBarShowsProgressSlidesAndFades()
		{
			var bar = NewLoadingBar();
			var thumb = (RectTransform) bar.transform.Find("Thumb");
			var group = bar.GetComponent<CanvasGroup>();
			bar.Progress = 0.25f;
			// A progress of 0.25 gives a thumb 100 wide, so the full track is 400; infinite mode
			// shows a fixed 200.
			Assert.Equal(100, thumb.rect.width);
			bar.IsInfinite = true;
			Assert.Equal(200, thumb.rect.width);
			bar.Hide();
			for (var i = 0; i < 5; i++)
			{
				var x = thumb.localPosition.x;
				PlayerLoop.RunFrame();
				// While hiding, the thumb moves right on every frame.
				Assert.True(thumb.localPosition.x > x);
			}
			Assert.InRange(group.alpha, 0.01f, 0.99f);
			PlayerLoop.RunFrames(20);
			// The fade ends at alpha 0 with the object deactivated, and Show takes it back to full
			// opacity within 20 frames.
			Assert.Equal((0f, false), (group.alpha, bar.gameObject.activeSelf));
			bar.Show();
			PlayerLoop.RunFrames(20);
			Assert.Equal(1, group.alpha);
			bar.IsInfinite = false;
			// Leaving infinite mode puts the thumb back at x 0 with the width of the 0.25
			// progress.
			Assert.Equal((0f, 100f), (thumb.localPosition.x, thumb.rect.width));
		}

		[Fact]
		public void ConstantsLoadAndKeysNeedModifiers()
		{
			Assert.All(new object[] { GraphicsConstants.PanelColor, WorkspaceConstants.DefaultItemColor, EffectConstants.DefaultTime }, Assert.NotNull);
			// Keys stay held between presses, so the checks run on growing chords: Return, then
			// Return+Z, then with Command, then with Shift as well.
			Press(KeyCode.Return);
			Assert.True(ControlsConstants.ItemAction.IsPressed);
			Press(KeyCode.Z);
			Assert.False(ControlsConstants.ItemAction.IsPressed);
			Assert.False(ControlsConstants.Undo.IsPressed);
			Press(KeyCode.LeftCommand);
			Assert.True(ControlsConstants.Undo.IsPressed);
			Press(KeyCode.RightShift);
			Assert.False(ControlsConstants.Undo.IsPressed);
			Assert.True(ControlsConstants.Redo[0].IsPressed);
		}

		[Fact]
		public void WaitEndsCanceledWhenHostGoes()
		{
			var host = new GameObject("Host", typeof(StaticPosition)).GetComponent<StaticPosition>();
			var wait = TaskUtil.Wait(host, 1);
			Object.Destroy(host.gameObject);
			// Destroying the host ends the one-second wait with a cancellation instead of a normal
			// completion.
			Assert.ThrowsAny<OperationCanceledException>(() => PlayerLoop.Wait(wait));
		}
	}
}
