using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Assets.Brabedex.Scripts.UI;
using Assets.Externals.Telriren.UnityUtils.Dialogs;
using Brabedex.Scripts.Video;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Messages = Assets.Brabedex.Scripts.Texts.Messages;
using Object = UnityEngine.Object;

namespace Brabedex.Tests
{
	public class VideoExportTests : PlayerTest
	{
		/// <summary>
		/// Each test instance gets its own temporary folder, so tests never see each other's
		/// recordings. Dispose deletes it.
		/// </summary>
		private readonly string _folder = Path.Combine(Path.GetTempPath(), "brabedex-video-" + Guid.NewGuid().ToString("N"));
		private readonly ExportVideoDialog _dialog;
		private readonly Vector2 _videoSize;

		public VideoExportTests()
		{
			Directory.CreateDirectory(_folder);
			// Recordings are made at the preview's resolution, so an untouched export must keep
			// exactly this width and height.
			_videoSize = OpenMain().Preview.VideoResolution;
			// Passing true also finds the dialog while it is inactive, which it is until Show is
			// called.
			_dialog = Object.FindObjectOfType<ModalDialogs>().GetComponentInChildren<ExportVideoDialog>(true);
		}

		public override void Dispose()
		{
			Directory.Delete(_folder, true);
			base.Dispose();
		}

		private static string Run(string tool, string arguments)
		{
			using (var process = Process.Start(new ProcessStartInfo(tool, arguments) { RedirectStandardOutput = true, UseShellExecute = false }))
			{
				// Standard output is read to the end before waiting. Waiting first can hang once
				// the pipe buffer fills.
				var output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output.Trim();
			}
		}

		// A recording of the prototype: one second of ffmpeg's test pattern at the preview's video size.
		private string Record()
		{
			var file = Path.Combine(_folder, Guid.NewGuid().ToString("N") + ".mp4");
			// At rate=10 and -t 1, the clip has 10 frames. The yuv420p pixel format is stated
			// explicitly.
			Run("ffmpeg", $"-v error -f lavfi -i testsrc=size={_videoSize.x}x{_videoSize.y}:rate=10 -t 1 -pix_fmt yuv420p {file}");
			return file;
		}

		/// <summary>
		/// The output is width, height and container format name, one per line, with no keys. The
		/// asserts compare against that joined text.
		/// </summary>
		private static string Probe(string file) => Run("ffprobe", "-v error -show_entries stream=width,height:format=format_name -of default=nw=1:nk=1 " + file);

		private void Show(bool deleteOnClose = true)
		{
			_dialog.Show(Record(), deleteOnClose);
			PlayerLoop.RunFrame();
		}

		// Saves as the file name given, waiting for ffmpeg in real time.
		private void Save(string fileName)
		{
			var saved = false;
			// The listener is attached before the click, so a save that completes within the same
			// frame is still seen.
			_dialog.FileSavedEvent.AddListener(() => saved = true);
			_dialog.TestCaptureFile = fileName;
			Click(_dialog, "ButtonsBackground/SaveButton");
			var watch = Stopwatch.StartNew();
			// The wait is capped at 60 seconds, so a save that never completes fails the assert
			// instead of hanging the run.
			while (!saved && watch.Elapsed.TotalSeconds < 60)
			{
				Thread.Sleep(5);
				PlayerLoop.RunFrame();
			}
			// The listeners are cleared so a later Save in the same test starts from a fresh flag.
			_dialog.FileSavedEvent.RemoveAllListeners();
			Assert.True(saved);
		}

		private string Shown(string path)
		{
			var text = _dialog.transform.Find(path).GetComponent<Text>();
			// Null means the text object is inactive, so Assert.Null checks that the text is
			// hidden.
			return text.gameObject.activeSelf ? text.text : null;
		}

		private TemplateToggle[] Toggles => _dialog.GetComponentsInChildren<TemplateToggle>();

		private void SetStepper(string row, float value)
		{
			var input = _dialog.transform.Find("Settings/" + row + "/NumericStepper").GetComponentInChildren<InputField>();
			input.text = value.ToString();
			// Setting text does not raise onEndEdit, so it is invoked here to commit the value as
			// a user would.
			input.onEndEdit.Invoke(input.text);
		}

		[Fact]
		public void SavesTheRecordingAsItIsAsMp4AndAsGif()
		{
			Show();
			Assert.Equal(new[] { "Blank", "IPhone X", "IPhone X Persp.", "Samsung S9", "Samsung S9 Persp.", "16x9", "16x9 Perspective" },
				Toggles.Select(t => t.Label.text));
			Assert.Equal(new[] { true, false, false, false, false, false, false }, Toggles.Select(t => t.Toggle.isOn));
			// Going in reverse order makes every click change the selection and ends on Blank, so
			// the first save is the recording as it is.
			foreach (var toggle in Toggles.Reverse())
			{
				Click(toggle);
				Assert.Same(toggle.Data, _dialog.GetComponent<ExportVideoTemplateSelector>().CurrentTemplate);
			}

			// The name is given as .avi but the file is expected at .mp4, so the extension follows
			// the chosen output format.
			Save(Path.Combine(_folder, "prototype.avi"));
			Assert.Equal(Messages.Dialogs.VideoHasBeenSaved, Shown("Message"));
			Assert.Equal($"{_videoSize.x}\n{_videoSize.y}\nmov,mp4,m4a,3gp,3g2,mj2", Probe(Path.Combine(_folder, "prototype.mp4")));

			Click(_dialog, "Settings/GifToggle");
			// No extension is given here, and .gif is expected to be added.
			Save(Path.Combine(_folder, "prototype"));
			Assert.Equal(Messages.Dialogs.VideoHasBeenSaved, Shown("Message"));
			Assert.Equal($"{_videoSize.x}\n{_videoSize.y}\ngif", Probe(Path.Combine(_folder, "prototype.gif")));
			Assert.Empty(Errors);
		}

		[Fact]
		public void AnotherTemplateAndSizeRenderFirstWithProgress()
		{
			Show();
			Toggles[1].Toggle.isOn = true;
			PlayerLoop.RunFrame();
			var container = _dialog.GetComponentInChildren<TemplateContainer>();
			Assert.Equal(new Vector2(415, 852), container.Size);
			Assert.Equal(new Vector2(415, 852), _dialog.Settings.Size);
			SetStepper("Width", 300);
			SetStepper("Height", 616);

			var progress = new List<float>();
			var interactable = new List<bool>();
			_dialog.GetComponent<TemplateRenderer>().ProgressEvent += p =>
			{
				progress.Add(p);
				// True is recorded if either the whole dialog or the save button was usable while
				// rendering was in progress.
				interactable.Add(_dialog.GetComponent<CanvasGroup>().interactable || _dialog.SaveButton.interactable);
			};
			Save(Path.Combine(_folder, "framed.mp4"));

			Assert.Equal(Messages.Dialogs.VideoHasBeenSaved, Shown("Message"));
			Assert.Equal("300\n616\nmov,mp4,m4a,3gp,3g2,mj2", Probe(Path.Combine(_folder, "framed.mp4")));
			Assert.Equal(1f, progress.Last());
			Assert.Equal(progress.OrderBy(p => p), progress);
			Assert.DoesNotContain(true, interactable);
			Assert.True(_dialog.GetComponent<CanvasGroup>().interactable);
			Assert.Empty(Errors);
		}

		[Fact]
		public void FolderThatCannotBeWrittenShowsTheErrorAndReenablesTheDialog()
		{
			Show();
			Toggles[5].Toggle.isOn = true;
			PlayerLoop.RunFrame();
			// The temporary folder is shared, so existing rendered files are noted first and only
			// new ones are checked.
			var rendered = Directory.GetFiles(Path.GetTempPath(), "brabedex-*.mp4");
			// Even root may not create files in /sys.
			Save("/sys/framed.mp4");
			// The rendered file is deleted when saving fails too.
			Assert.Empty(Directory.GetFiles(Path.GetTempPath(), "brabedex-*.mp4").Except(rendered));

			Assert.Equal(Messages.Dialogs.Errors.ErrorWhileSavingVideoFile, Shown("ErrorText"));
			Assert.Null(Shown("Message"));
			Assert.True(_dialog.SaveButton.interactable);
			Assert.True(_dialog.GetComponent<CanvasGroup>().interactable);
			Assert.False(File.Exists("/sys/framed.mp4"));
		}

		[Fact]
		public void CustomTemplateFolderThatDoesNotExistFallsBackToBlank()
		{
			Show();
			var folder = Path.Combine(_folder, "NoTemplate");
			BrabedexFileDialog.Answer = folder;
			Click(_dialog, "TemplateToggles/LoadCustomTemplateButton");
			PlayerLoop.RunFrames(2);

			Assert.StartsWith(folder + " is not a template", Shown("ErrorText"));
			Assert.True(Toggles[0].Toggle.isOn);
			Assert.False(_dialog.transform.Find("TemplateToggles/CustomTemplateToggle").GetComponent<Toggle>().isOn);
			Assert.Equal(_videoSize, _dialog.GetComponentInChildren<TemplateContainer>().Size);
			Assert.Equal(_videoSize, _dialog.Settings.Size);
		}

		[Fact]
		public void CustomTemplateFolderIsLoaded()
		{
			Show();
			BrabedexFileDialog.Answer = Path.Combine(Application.streamingAssetsPath, "Templates", "IPhoneX");
			Click(_dialog, "TemplateToggles/LoadCustomTemplateButton");
			PlayerLoop.RunFrames(2);

			Assert.Null(Shown("ErrorText"));
			Assert.True(_dialog.transform.Find("TemplateToggles/CustomTemplateToggle").GetComponent<Toggle>().isOn);
			Assert.Equal(new Vector2(415, 852), _dialog.GetComponentInChildren<TemplateContainer>().Size);
		}

		[Fact]
		public void ClosingDeletesTheRecordingUnlessToldNot()
		{
			Show();
			Click(_dialog, "ButtonsBackground/CancelButton");
			Assert.False(_dialog.gameObject.activeSelf);
			// Show defaults deleteOnClose to true, so cancelling removed the recording.
			Assert.Empty(Directory.GetFiles(_folder));

			Show(false);
			Click(_dialog, "ButtonsBackground/CancelButton");
			Assert.Single(Directory.GetFiles(_folder));
		}
	}
}
