/*
 * Drives the main window's modal dialogs, notification panel and settings, plus two separate
 * scenes, through simulated frames and input, then checks the texts and button states of named
 * child objects. Helpers look components up in the live scene each time. They read text by child
 * path, and click or type through input simulation followed by a frame. Restart checks that
 * settings persist: it clears the in-memory settings and reopens the window, so values come back
 * from the settings file. Dispose deletes that file and clears the settings again, so each test
 * starts from the defaults asserted here (100% scale, 1280 resolution).
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Assets.Brabedex.Scripts.Constants;
using Assets.Externals.Telriren.UnityUtils.Dialogs;
using Brabedex.Scripts.Database.Updates;
using Brabedex.Scripts.Notification;
using Brabedex.Scripts.Payment;
using Brabedex.Scripts.Settings;
using Brabedex.Scripts.WorkspaceParts;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Messages = Assets.Brabedex.Scripts.Texts.Messages;
using Object = UnityEngine.Object;

namespace Brabedex.Tests
{
	public class DialogTests : MainWindowTest
	{
		// The settings file's path is read once: every test of the run keeps its data in a fresh folder.
		[ModuleInitializer]
		internal static void UseTemporaryDataFolder()
		{
			// The "N" format gives 32 hex digits with no hyphens, so each run gets its own folder
			// name; the exit handler deletes the folder recursively.
			var folder = Path.Combine(Path.GetTempPath(), "brabedex-tests-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("BRABEDEX_DATA", folder);
			AppDomain.CurrentDomain.ProcessExit += (sender, e) =>
			{
				if (Directory.Exists(folder))
					Directory.Delete(folder, true);
			};
		}

		/// <summary>
		/// This is the canvas scale expected at 100% interface scale. Tests multiply it by the
		/// chosen percentage; for example, 125% expects DpiFactor * 1.25.
		/// </summary>
		private static readonly float DpiFactor = Screen.dpi / BrabedexConstants.DefaultDPI;

		public override void Dispose()
		{
			// Removing the file and then dropping the cached settings means the next test cannot
			// pick up this test's scale or resolution.
			File.Delete(BrabedexFileConstants.ConfigFilePath);
			ForgetSettings();
			base.Dispose();
		}

		/// <summary>
		/// The lookup is repeated on every access, so after Restart it finds the dialogs of the
		/// newly opened window rather than the old one.
		/// </summary>
		private static ModalDialogs Dialogs => Object.FindObjectOfType<ModalDialogs>();

		/// <summary>
		/// The shared "Background" child is expected to be active while any dialog is up and
		/// inactive once that dialog closes.
		/// </summary>
		private static bool BackgroundShown => Dialogs.transform.Find("Background").gameObject.activeSelf;

		private static NotificationView Notice => Object.FindObjectOfType<NotificationPanel>().NotificationView;

		// A new process reads the settings file again: the settings in memory are dropped.
		private static void ForgetSettings()
		{
			// The private static field is found by name; if it is renamed, GetField returns null
			// and this line throws NullReferenceException.
			typeof(BrabedexData).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}

		private void Restart()
		{
			// The order matters: the loop is reset, the settings are dropped, and only then is the
			// window opened, so it loads settings from disk; _workspace is replaced so later
			// helpers use the new window.
			PlayerLoop.Reset();
			ForgetSettings();
			_workspace = OpenMain();
		}

		private static string TextOf(Component dialog, string path)
		{
			var child = dialog.transform.Find(path);
			// The InputField's text is preferred, falling back to a plain Text; a wrong path makes
			// Find return null and the call throws.
			return child.GetComponent<InputField>()?.text ?? child.GetComponent<Text>().text;
		}

		/// <summary>
		/// This reads Button.interactable, so a visible but disabled button counts as not enabled.
		/// </summary>
		private static bool Enabled(Component dialog, string path) => dialog.transform.Find(path).GetComponent<Button>().interactable;

		// Clicks into the field and types the text in one frame.
		private static void Type(Component dialog, string path, string text)
		{
			Click(dialog, path);
			// A string ending in "\n" also ends the edit; without it the value stays pending, as
			// the video-resolution test shows.
			Input.SetInputString(text);
			PlayerLoop.RunFrame();
		}

		private static SettingsDialog OpenSettings()
		{
			// Passing true includes inactive objects, which is needed because the dialog stays
			// inactive until Show.
			var dialog = Dialogs.GetComponentInChildren<SettingsDialog>(true);
			dialog.Show();
			PlayerLoop.RunFrame();
			return dialog;
		}

		[Fact]
		public void UpdatesHistoryPagesThroughTheEntriesAndClosesOnce()
		{
			var dialog = Dialogs.GetComponentInChildren<UpdateInstalledDialog>(true);
			var closed = dialog.ShowLast();
			PlayerLoop.RunFrame();
			// The newest entry, 0.764, has no later one, so Next is disabled while Previous is
			// enabled.
			Assert.Equal("Update 0.764\nNew in this version:", TextOf(dialog, "TitleText"));
			Assert.Equal("Bug fixing build.", TextOf(dialog, "UpdateDetailsText"));
			Assert.True(Enabled(dialog, "ButtonsBackground/PreviousButton"));
			Assert.False(Enabled(dialog, "ButtonsBackground/NextButton"));
			Assert.True(BackgroundShown);

			// Two Previous clicks go from 0.764 to 0.762, and one Next returns to 0.763, where
			// both buttons are enabled.
			Click(dialog, "ButtonsBackground/PreviousButton");
			Click(dialog, "ButtonsBackground/PreviousButton");
			Assert.Equal("Update 0.762\nNew in this version:", TextOf(dialog, "TitleText"));
			Assert.True(Enabled(dialog, "ButtonsBackground/NextButton"));
			Click(dialog, "ButtonsBackground/NextButton");
			Assert.Equal("Update 0.763\nNew in this version:", TextOf(dialog, "TitleText"));
			Assert.True(Enabled(dialog, "ButtonsBackground/PreviousButton"));
			Assert.True(Enabled(dialog, "ButtonsBackground/NextButton"));
			// The task from ShowLast stays pending while paging; only the close button completes
			// it.
			Assert.False(closed.IsCompleted);

			Assert.Equal(Messages.Dialogs.Close, TextOf(dialog, "ButtonsBackground/CancelButton/Label"));
			Click(dialog, "ButtonsBackground/CancelButton");
			Assert.True(closed.IsCompleted);
			Assert.False(dialog.gameObject.activeSelf);
			Assert.False(BackgroundShown);
			Assert.Empty(Errors);
		}

		[Fact]
		public void OldestUpdateHasNoPrevious()
		{
			var dialog = Dialogs.GetComponentInChildren<UpdateInstalledDialog>(true);
			dialog.Show(new UpdateDetails(0.668f, "Import from Sketch (Mac only).\nVarious bug fixes."));
			// No frame is run here, so Show must fill in the title and buttons right away.
			Assert.Equal("Update 0.668\nNew in this version:", TextOf(dialog, "TitleText"));
			Assert.False(Enabled(dialog, "ButtonsBackground/PreviousButton"));
			Assert.True(Enabled(dialog, "ButtonsBackground/NextButton"));
		}

		[Fact]
		public void InterfaceScaleIsAppliedAtOnceAndKeptAfterARestart()
		{
			var scaler = Object.FindObjectOfType<CanvasScaler>();
			// The 4 means the values are compared to four decimal places.
			Assert.Equal(DpiFactor, scaler.scaleFactor, 4);
			var dialog = OpenSettings();
			Assert.Equal("100%", TextOf(dialog, "InterfaceScaleNumericStepper/Input"));
			Assert.Equal("1280", TextOf(dialog, "VideoResolutionNumericStepper/Input"));

			// One Up step turns 100% into 125%, and the scaler changes in the same call, with no
			// frame needed.
			Click(dialog, "InterfaceScaleNumericStepper/UpButton");
			Assert.Equal("125%", TextOf(dialog, "InterfaceScaleNumericStepper/Input"));
			Assert.Equal(DpiFactor * 1.25f, scaler.scaleFactor, 4);

			Restart();
			Assert.Equal(DpiFactor * 1.25f, Object.FindObjectOfType<CanvasScaler>().scaleFactor, 4);
			dialog = OpenSettings();
			Assert.Equal("125%", TextOf(dialog, "InterfaceScaleNumericStepper/Input"));
			// Typing "-50%" and submitting leaves the field at 50%, and the new canvas follows it
			// at once.
			Type(dialog, "InterfaceScaleNumericStepper/Input", "-50%\n");
			Assert.Equal("50%", TextOf(dialog, "InterfaceScaleNumericStepper/Input"));
			Assert.Equal(DpiFactor * 0.5f, Object.FindObjectOfType<CanvasScaler>().scaleFactor, 4);
			Assert.Empty(Errors);
		}

		[Fact]
		public void VideoResolutionIsSavedWhenItsEditEnds()
		{
			var dialog = OpenSettings();
			Type(dialog, "VideoResolutionNumericStepper/Input", "1920");
			// Without a trailing newline the edit has not ended, so the stored value is still the
			// default 1280.
			Assert.Equal(1280, BrabedexData.Instance.MaxVideoResolution);

			Input.SetInputString("\n");
			PlayerLoop.RunFrame();
			Assert.Equal(1920, BrabedexData.Instance.MaxVideoResolution);
			Restart();
			dialog = OpenSettings();
			Assert.Equal("1920", TextOf(dialog, "VideoResolutionNumericStepper/Input"));
			// A submitted 0 is shown and saved as 100.
			Type(dialog, "VideoResolutionNumericStepper/Input", "0\n");
			Assert.Equal("100", TextOf(dialog, "VideoResolutionNumericStepper/Input"));
			Assert.Equal(100, BrabedexData.Instance.MaxVideoResolution);
		}

		[Fact]
		public void ErrorDialogShowsItsMessageUntilOk()
		{
			var dialog = Dialogs.ErrorDialog;
			dialog.Show(Messages.Dialogs.SketchIsNotFound);
			Assert.Equal(Messages.Dialogs.SketchIsNotFound, TextOf(dialog, "Message"));
			Assert.Equal(Messages.OK, TextOf(dialog, "ButtonsBackground/CancelButton/Label"));
			Assert.True(BackgroundShown);

			Click(dialog, "ButtonsBackground/CancelButton");
			Assert.False(dialog.gameObject.activeSelf);
			Assert.False(BackgroundShown);
		}

		[Fact]
		public void UndoOnTheNoticeUndoesTheAddedRectangle()
		{
			AddRectangle();
			Notice.Show("Rectangle added", true);
			// After 30 frames the rectangle still exists and the notice still shows its text.
			PlayerLoop.RunFrames(30);
			Assert.Equal(1, Artboard.ChildrenCount);
			Assert.Equal("Rectangle added", TextOf(Notice, "Text"));

			// The notice's undo button reverts the last command, removing the rectangle; 30 more
			// frames later the notice is gone.
			Click(Notice, "UndoButton");
			Assert.Equal(0, Artboard.ChildrenCount);
			PlayerLoop.RunFrames(30);
			Assert.False(Notice.gameObject.activeSelf);
			Assert.Empty(Errors);
		}

		[Fact]
		public void NoticeStaysWhilePointedAtAndLeavesAfterFiveSeconds()
		{
			Notice.ShowCantChangeLayers();
			Assert.Equal(Messages.Notifications.CantChangeLayersOrderInBindingMode, TextOf(Notice, "Text"));
			// This notice is shown without an undo button.
			Assert.False(Notice.transform.Find("UndoButton").gameObject.activeSelf);
			PlayerLoop.RunFrames(30);
			MoveMouseTo(Notice);
			// 360 frames with the pointer over the notice keep it open past its normal time.
			PlayerLoop.RunFrames(360);
			Assert.True(Notice.IsOpen);

			// Once the pointer leaves, the elapsed time already counts, so a single frame closes
			// it.
			Input.SetMousePosition(Vector3.zero);
			PlayerLoop.RunFrame();
			Assert.False(Notice.IsOpen);

			// A message shown while the notice is open gets its own five seconds.
			Notice.Show("First", false);
			// "First" shows for 240 frames, then "Second" replaces it. At frame 360 the notice is
			// still open, 120 frames after Second, and 200 frames later it is closed.
			PlayerLoop.RunFrames(240);
			Notice.Show("Second", false);
			PlayerLoop.RunFrames(120);
			Assert.True(Notice.IsOpen);
			PlayerLoop.RunFrames(200);
			Assert.False(Notice.IsOpen);
		}

		[Fact]
		public void LaterCommandClosesTheNoticeButNotTheOneThatOpenedIt()
		{
			Notice.Show("Rectangle added", true);
			// A command in the same frame as Show leaves the notice open; after a frame, the next
			// command closes it.
			AddRectangle();
			Assert.True(Notice.IsOpen);
			PlayerLoop.RunFrame();
			AddRectangle();
			Assert.False(Notice.IsOpen);
		}

		[Fact]
		public void NoticeMovesDownWhileTheSymbolPathShows()
		{
			var panel = Object.FindObjectOfType<NotificationPanel>().transform;
			var path = _workspace.SymbolsController.Path;
			var top = panel.localPosition.y;
			var main = path.Symbols.ToList();
			// Doubling the symbol list makes the path bar show, and the panel drops by exactly the
			// bar's height; restoring the list puts it back at the top.
			path.Set(main.Concat(main).ToList());
			Assert.Equal(top - path.RectTransform.rect.height, panel.localPosition.y);
			path.Set(main);
			Assert.Equal(top, panel.localPosition.y);
		}

		[Fact]
		public void KeyViewMakesANewPairEachTime()
		{
			string[] OpenKeys()
			{
				// Each load recreates the view, and the frame lets it fill in both key texts.
				SceneManager.LoadScene("GenerateKeys");
				PlayerLoop.RunFrame();
				var view = Object.FindObjectOfType<GenerateKeysView>();
				return new[] { TextOf(view, "PrivateKey"), TextOf(view, "PublicKey") };
			}

			var first = OpenKeys();
			var second = OpenKeys();
			// These are RSA keys in .NET's XML form: the private key includes the <D> exponent and
			// the public key does not.
			Assert.StartsWith("<RSAKeyValue><Modulus>", first[1]);
			Assert.Contains("<D>", first[0]);
			Assert.DoesNotContain("<D>", first[1]);
			// Both keys differ between loads, so a new pair is made each time the scene opens.
			Assert.NotEqual(first[0], second[0]);
			Assert.NotEqual(first[1], second[1]);
		}

		[Fact]
		public void PaymentViewLoadsThePublicKey()
		{
			SceneManager.LoadScene("Payment");
			PlayerLoop.RunFrame();
			Assert.NotNull(Object.FindObjectOfType<PaymentView>());
			// The scene loading with no logged error is the only check that the public key was
			// read.
			Assert.Empty(Errors);
		}
	}
}
