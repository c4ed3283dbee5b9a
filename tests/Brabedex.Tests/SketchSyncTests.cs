using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Assets.Brabedex.Scripts.TextWorkspaceItem;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.UI.Controls;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Brabedex.Scripts.SketchImport;
using Brabedex.Scripts.SketchImport.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Messages = Assets.Brabedex.Scripts.Texts.Messages;

namespace Brabedex.Tests
{
	/// <summary>
	/// Syncs through the stub sketchtool, which reads the document at the path in
	/// SKETCHTOOL_DOCUMENT and waits SKETCHTOOL_DELAY between steps.
	/// </summary>
	public class SketchSyncTests : MainWindowTest
	{
		/// <summary>
		/// Layers in the JSON the stub returns. Title's weight of 9 comes out as bold, and in Card
		/// the photo is masked by the mask before it.
		/// </summary>
		private const string Box = """{"Id":"R1","Name":"Box","HasGraphics":true,"Origin":{"x":10,"y":20},"Size":{"x":100,"y":50},"Color":{"r":1,"g":0,"b":0,"a":1}}""";
		private const string Title = """{"Id":"T1","Name":"Title","Rotation":30,"Origin":{"x":10,"y":100},"Size":{"x":120,"y":24},"TextData":{"Text":"Hello","FontSize":20,"Weight":9}}""";
		private const string Card = """
			{"Id":"G1","Name":"Card","Origin":{"x":40,"y":200},"Size":{"x":200,"y":100},"Children":[
				{"Id":"M1","Name":"Mask","IsMask":true,"HasEnabledFill":true,"Size":{"x":200,"y":100}},
				{"Id":"P1","Name":"Photo","HasGraphics":true,"IsMasked":true,"Origin":{"x":-20,"y":-10},"Size":{"x":240,"y":120}}]}
			""";

		/// <summary>
		/// Deleted in Dispose.
		/// </summary>
		private readonly string _document = Path.GetTempFileName();
		private readonly ImportFromSketchDialog _dialog;

		public SketchSyncTests()
		{
			InstallTool();
			Environment.SetEnvironmentVariable("SKETCHTOOL_DOCUMENT", _document);
			_dialog = _workspace.Dialogs.GetComponentInChildren<ImportFromSketchDialog>(true);
		}

		public override void Dispose()
		{
			// Cleared so the next test starts with no document and no delay. The tool is put back
			// because one test deletes it.
			Environment.SetEnvironmentVariable("SKETCHTOOL_DOCUMENT", null);
			Environment.SetEnvironmentVariable("SKETCHTOOL_DELAY", null);
			File.Delete(_document);
			InstallTool();
			base.Dispose();
		}

		// As .ci/run does: the tool goes where the code looks for it.
		private static void InstallTool([CallerFilePath] string source = "")
		{
			var tool = SketchConstants.SketchtoolPath;
			// The stub is found relative to this source file through the caller path.
			var stub = Path.Combine(Path.GetDirectoryName(source), "../../stubs/sketchtool/sketchtool");
			// Left as it is when installed already: a copy over a running tool fails.
			if (File.Exists(tool) && File.ReadAllText(tool) == File.ReadAllText(stub))
				return;
			Directory.CreateDirectory(Path.GetDirectoryName(tool));
			File.Copy(stub, tool, true);
		}

		private void Open(params string[] layers)
		{
			// With no layers the page has no artboards. Otherwise the layers go into one selected
			// artboard, A1.
			var artboards = layers.Length == 0 ? "" : """{"Id":"A1","Name":"Home","Type":"Artboard","Selected":true,"Size":{"x":320,"y":480},"Children":[""" + string.Join(",", layers) + "]}";
			File.WriteAllText(_document, """{"Name":"Page 1","Children":[""" + artboards + "]}");
		}

		private static void WaitFor(Func<bool> done)
		{
			// The short sleep gives the tool process time between frames. The run fails if the
			// condition never holds within the limit.
			Assert.True(PlayerLoop.RunUntil(() =>
			{
				Thread.Sleep(1);
				return done();
			}, 20000));
		}

		private void ShowDialog()
		{
			_dialog.Show();
			PlayerLoop.RunFrame();
		}

		private void Sync()
		{
			ShowDialog();
			Click(_dialog, "ButtonsBackground/SyncButton");
			// The dialog closes both when the sync ends and when it fails.
			WaitFor(() => !_dialog.gameObject.activeSelf);
		}

		private T Item<T>(string sketchId) where T : ItemBase
		{
			// Null when no item has that Sketch id.
			return (T) _workspace.Current.Root.FirstOrDefault(i => i.SketchId == sketchId);
		}

		private Text ProgressText => _dialog.transform.Find("ViewStack/ProgressView/Text").GetComponent<Text>();

		/// <summary>
		/// Null while no error dialog is shown.
		/// </summary>
		private string ErrorShown => _workspace.Dialogs.ErrorDialog.isActiveAndEnabled ? _workspace.Dialogs.ErrorDialog.transform.Find("Message").GetComponent<Text>().text : null;

		[Fact]
		public void SyncsTheOpenDocumentAtTheScaleFactor()
		{
			Open(Box, Title, Card);
			// The delay slows the tool down enough for the progress text to be seen.
			Environment.SetEnvironmentVariable("SKETCHTOOL_DELAY", "0.05");
			ShowDialog();
			var scale = _dialog.GetComponentInChildren<ButtonComboBox>(true);
			Assert.Equal("x1", scale.Current.text);
			// Index 1 doubles only the media: the box keeps 100 by 50 but its image is 200 by 100,
			// and the photo's 240 by 120 becomes 480 by 240.
			scale.SelectedIndex = 1;
			Click(_dialog, "ViewStack/ImportView/ResizeArtboardsToggle/Box");
			Click(_dialog, "ButtonsBackground/SyncButton");
			Assert.Equal(Messages.SyncImport.ProcessingXDocument.Replace("{0}", "Sketch"), ProgressText.text);
			WaitFor(() => ProgressText.text.StartsWith("Processing Sketch item:\n"));
			WaitFor(() => !_dialog.gameObject.activeSelf);

			var artboard = Item<Artboard>("A1");
			Assert.Equal("Home", artboard.ItemName);
			Assert.Equal(new Vector2(320, 480), artboard.Size);
			var box = Item<Rectangle>("R1");
			Assert.Equal(artboard, box.Parent);
			// X and Y are rounded because imported positions are floats.
			Assert.Equal(new Vector4(10, 20, 100, 50), new Vector4(Mathf.Round(box.X), Mathf.Round(box.Y), box.Width, box.Height));
			Assert.Equal(new Vector2(200, 100), box.Media.Size);
			var title = Item<TextItem>("T1");
			Assert.Equal("Hello", title.Text);
			Assert.Equal(30, title.Rotation, 3);
			Assert.Equal(FontStyle.Bold, title.FontStyle);
			var mask = Item<Rectangle>("M1");
			// The mask hangs under the group, and the masked photo hangs under the mask.
			Assert.Equal(Item<Rectangle>("G1"), mask.Parent);
			Assert.Equal(mask, Item<Rectangle>("P1").Parent);
			Assert.True(mask.MaskChildren);
			Assert.Equal(new Vector2(480, 240), Item<Rectangle>("P1").Media.Size);
			Assert.Equal(Color.white, (Color) mask.Color);
			Assert.Empty(Errors);
		}

		[Fact]
		public void SyncingAgainUpdatesItemsBySketchIdAndRemovesTheGoneOnesWithoutUndoSteps()
		{
			Open(Box, Title, Card);
			Sync();
			var box = Item<Rectangle>("R1");
			Assert.False(_workspace.CanUndo);

			// Renames the box and widens it to 150, and drops Title.
			Open(Box.Replace("\"Box\"", "\"Big box\"").Replace("\"x\":100", "\"x\":150"), Card);
			Sync();
			Assert.Same(box, Item<Rectangle>("R1"));
			Assert.Equal("Big box", box.ItemName);
			Assert.Equal(150, box.Width);
			// At x1 the image is redrawn at the new size.
			Assert.Equal(new Vector2(150, 50), box.Media.Size);
			Assert.Null(Item<ItemBase>("T1"));
			Assert.Single(_workspace.Current.Root, i => i.SketchId == "A1");
			Assert.False(_workspace.CanUndo);
			Assert.Empty(Errors);
		}

		[Fact]
		public void AnEmptiedDocumentShowsThatItHasNoArtboards()
		{
			Open();
			Sync();
			Assert.Equal(Messages.Dialogs.NoSketchArtboards, ErrorShown);
			Assert.False(_workspace.CanUndo);
		}

		[Fact]
		public void OnlySelectedArtboardsKeepsTheOthersAndWithNoneSelectedShowsThatNoneIs()
		{
			void OpenWithProfile(params string[] layers)
			{
				Open(layers);
				var profile = """,{"Id":"A2","Name":"Profile","Type":"Artboard","Size":{"x":320,"y":480},"Children":[""" + Card + "]}]}";
				// [..^2] cuts the page's closing "]}", so A2 is added after A1. A2 is not
				// selected.
				File.WriteAllText(_document, File.ReadAllText(_document)[..^2] + profile);
			}
			OpenWithProfile(Box, Title);
			Sync();
			var card = Item<Rectangle>("G1");

			OpenWithProfile(Box);
			ShowDialog();
			// Only A1 is read again: Title goes, while A2 and its card stay as they were.
			Click(_dialog, "ViewStack/ImportView/OnlySelectedArtboardsToggle/Box");
			Sync();
			Assert.Null(Item<ItemBase>("T1"));
			Assert.Equal("Profile", Item<Artboard>("A2").ItemName);
			Assert.Same(card, Item<Rectangle>("G1"));

			// With nothing selected the sync stops before removing anything, so R1 is still there.
			File.WriteAllText(_document, File.ReadAllText(_document).Replace("\"Selected\":true", "\"Selected\":false"));
			Sync();
			Assert.Equal(Messages.Dialogs.NoSketchArtboardsSelected, ErrorShown);
			Assert.NotNull(Item<ItemBase>("R1"));
		}

		[Fact]
		public void AToolThatReturnsNoDataShowsIt()
		{
			// Points the stub at a file that does not exist.
			Environment.SetEnvironmentVariable("SKETCHTOOL_DOCUMENT", _document + ".closed");
			Sync();
			Assert.Equal(Messages.Dialogs.SketchPluginDidntReturnAnyData, ErrorShown);
		}

		[Fact]
		public void WithoutTheToolAnErrorIsShown()
		{
			Open(Box);
			// Dispose installs the tool again.
			File.Delete(SketchConstants.SketchtoolPath);
			Sync();
			Assert.Equal(Messages.Dialogs.SketchIsNotFound, ErrorShown);
			Assert.Null(Item<ItemBase>("A1"));
		}

		[Fact]
		public void ACancelledSyncImportsNothingAndASyncRightAfterItGoesToItsEnd()
		{
			Open(Box, Title, Card);
			Environment.SetEnvironmentVariable("SKETCHTOOL_DELAY", "0.1");
			var temp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "Brabedex"));
			// Export folders that already exist, so the one this run makes can be told apart.
			var before = temp.GetDirectories().Select(d => d.Name).ToList();
			ShowDialog();
			Click(_dialog, "ButtonsBackground/SyncButton");
			// Cancels partway through, while the third item is being processed.
			WaitFor(() => ProgressText.text.StartsWith("Processing Sketch item:\n3/"));
			Click(_dialog, "ButtonsBackground/CancelButton");
			Assert.False(_dialog.gameObject.activeSelf);
			// Exactly one new export folder, the cancelled run's.
			var cancelled = Assert.Single(temp.GetDirectories(), d => !before.Contains(d.Name));

			// The next run is slower, so the cancelled one ends while it goes on.
			Open(Box.Replace("\"Box\"", "\"Button 2\""), Title, Card);
			Environment.SetEnvironmentVariable("SKETCHTOOL_DELAY", "0.2");
			Sync();
			Assert.Equal("Button 2", Item<Rectangle>("R1").ItemName);
			Assert.Null(ErrorShown);

			// The cancelled run imported nothing: its export is left in place.
			Assert.True(File.Exists(Path.Combine(cancelled.FullName, "export.json")));
			// Removed here because the cancelled run left it.
			cancelled.Delete(true);
		}
	}
}
