/*
 * Builds Figma file JSON by string concatenation, imports it into the current symbol with
 * ImportFromFigmaCommand run on the workspace, then checks the artboards and items created,
 * including after undo and redo. Node writes a single node with its absolute box, and Frame makes
 * a 375x812 red frame at y 200. Parse wraps frames in a document with one canvas. Screens builds
 * two frames: the first holds a card, a group containing text, a hidden rectangle and a vector.
 * Figma positions are absolute, while the imported items are checked relative to their parent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Brabedex.Scripts.Serialization.Json;
using Assets.Brabedex.Scripts.TextWorkspaceItem;
using Brabedex.Scripts.FigmaImport.Command;
using Brabedex.Scripts.FigmaImport.Data.DataObjects;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Rectangle = Assets.Brabedex.Scripts.WorkspaceItems.Rectangle;

namespace Brabedex.Tests
{
	public class FigmaImportTests : MainWindowTest
	{
		/// <summary>
		/// Colour channels are written in the 0 to 1 range, as Figma uses.
		/// </summary>
		private const string Red = "{\"type\":\"SOLID\",\"color\":{\"r\":1,\"g\":0,\"b\":0,\"a\":1}}";
		private const string Blue = "{\"type\":\"SOLID\",\"color\":{\"r\":0,\"g\":0,\"b\":1,\"a\":1}}";

		private static string Node(string id, string type, int x, int y, int w, int h, string more = "", params string[] children)
		{
			// The `more` text is pasted right after the bounding box, so it must start with a
			// comma. Children always follow as an array, which may be empty.
			return $"{{\"id\":\"{id}\",\"name\":\"{id}\",\"type\":\"{type}\",\"absoluteBoundingBox\":{{\"x\":{x},\"y\":{y},\"width\":{w},\"height\":{h}}}"
				+ more + ",\"children\":[" + string.Join(",", children) + "]}";
		}

		private static string Frame(string id, int x, params string[] children)
		{
			return Node(id, "FRAME", x, 200, 375, 812, ",\"fills\":[" + Red + "]", children);
		}

		private static FigmaFile Parse(params string[] frames)
		{
			return BrabedexJsonUtil.DeserializeFromText<FigmaFile>("{\"document\":{\"id\":\"0:0\",\"type\":\"DOCUMENT\",\"children\":[" +
				"{\"id\":\"0:1\",\"type\":\"CANVAS\",\"children\":[" + string.Join(",", frames) + "]}]}}");
		}

		private static FigmaFile Screens(string more = "")
		{
			return Parse(Frame("1:1", 100,
					Node("Card", "RECTANGLE", 120, 240, 200, 100, ",\"cornerRadius\":12,\"fills\":[" + Red + "],\"strokes\":[" + Blue +
						"],\"strokeWeight\":2,\"effects\":[{\"type\":\"DROP_SHADOW\",\"radius\":4,\"offset\":{\"x\":0,\"y\":2},\"color\":{\"a\":1}}]"),
					Node("Group", "GROUP", 120, 400, 150, 60, "", Node("Title", "TEXT", 130, 410, 100, 20,
						",\"characters\":\"Hi\\u2028there\",\"style\":{\"fontFamily\":\"Roboto\",\"fontWeight\":700,\"fontSize\":13.6," +
						"\"textAlignHorizontal\":\"CENTER\",\"lineHeightPercent\":120}")),
					Node("Hidden", "RECTANGLE", 0, 0, 5, 5, ",\"visible\":false"),
					Node("Icon", "VECTOR", 140, 500, 50, 40)),
				Frame("2:1", 575, more));
		}

		[Fact]
		public void AFigmaFileBecomesArtboardsWithItemsAndUndoPutsTheDocumentBack()
		{
			var symbol = _workspace.Current;
			var placeholder = symbol.GetArtboard(0);
			var size = placeholder.Size;
			WritePng(Path.Combine(_workspace.MediaManager.ResourcesPath, "icon.png"), 120, 100);
			var file = Screens();
			// Children are Card, Group, Hidden and Icon, so index 3 maps the vector node to the
			// image file written above.
			var images = new Dictionary<Node, string> {[file.Frames.First().children[3]] = "icon.png"};
			_workspace.ExecuteCommand(new ImportFromFigmaCommand(_workspace, file, images, true, 2));

			// The placeholder artboard is replaced by one artboard per frame, named by frame id,
			// and both are selected.
			Assert.Equal(new[] {"1:1", "2:1"}, symbol.Artboards.Select(a => a.ItemName));
			Assert.True(symbol.Artboards.SequenceEqual(_workspace.Selection.Items));
			var screen = symbol.GetArtboard(0);
			// A frame at (100, 200) becomes the artboard position (100, -200), because the y axis
			// is flipped.
			Assert.Equal((new Vector2(375, 812), new Vector2(100, -200), Color.red), (screen.Size, screen.ArtboardPosition, (Color) screen.Color));
			// Only three children are created, because the rectangle marked visible false is
			// skipped.
			Assert.Equal(3, screen.ChildrenCount);

			var card = (Rectangle) screen.GetChild(0);
			// The card at (120, 240) minus the frame's (100, 200) gives (20, 40).
			Assert.Equal((20f, 40f, 200f, 100f, 12f), (card.X, card.Y, card.Width, card.Height, card.Radius));
			Assert.Equal((Color.red, Color.blue, 2f), ((Color) card.Color, (Color) card.StrokeColor, card.StrokeWidth));
			// The drop shadow's radius 4 becomes the blur, its y offset 2 becomes ShadowY, and a
			// colour with only alpha 1 becomes black.
			Assert.Equal((true, 4f, 2f, Color.black), (card.IsShadowEnabled, card.ShadowBlur, card.ShadowY, (Color) card.ShadowColor));

			var group = (Rectangle) screen.GetChild(1);
			// The group becomes a fully transparent rectangle that keeps the group's width.
			Assert.Equal((0f, 150f), (((Color) group.Color).a, group.Width));
			var title = (TextItem) group.GetChild(0);
			// The U+2028 line separator becomes "\n", size 13.6 rounds to 14, and weight 700
			// becomes bold.
			Assert.Equal(("Hi\nthere", "Roboto", 14, FontStyle.Bold), (title.Text, title.Font, title.FontSize, title.FontStyle));
			// CENTER maps to UpperCenter and 120% line height to 1.2. The text at (130, 410) minus
			// the group's (120, 400) gives (10, 10).
			Assert.Equal((TextAnchor.UpperCenter, 1.2f, 10f, 10f), (title.Align, title.LineSpacing, title.X, title.Y));

			// The 120x100 image at scale 2 is 60x50, centred on the 50x40 node.
			var icon = (Rectangle) screen.GetChild(2);
			// The vector sits at (40, 300) in the frame. Centring 60x50 on 50x40 gives x = 40 +
			// (50 − 60) / 2 = 35 and y = 300 + (40 − 50) / 2 = 295.
			Assert.Equal(("icon.png", 60f, 50f, 35f, 295f), (icon.MediaFile, icon.Width, icon.Height, icon.X, icon.Y));

			// Undo brings back the original placeholder and its size, and removes the imported
			// image resource.
			_workspace.Undo();
			Assert.Same(placeholder, symbol.Artboards.Single());
			Assert.Equal((size, size), (placeholder.Size, (Vector2) symbol.Properties.ArtboardSize));
			Assert.Null(_workspace.MediaManager.GetResourceById("icon.png"));
			Assert.Empty(Errors);
		}

		[Fact]
		public void ANodeOfATypeWithNoImporterStopsTheImportBeforeAnythingChanges()
		{
			var placeholder = _workspace.Current.GetArtboard(0);
			var size = placeholder.Size;
			var file = Screens(Node("Note", "STICKY", 600, 300, 50, 50));

			// The unknown STICKY node makes the constructor throw, so nothing is executed and
			// there is nothing to undo.
			Assert.Throws<NotImplementedException>(() => new ImportFromFigmaCommand(_workspace, file, new Dictionary<Node, string>(), true, 2));
			Assert.Same(placeholder, _workspace.Current.Artboards.Single());
			Assert.Equal(size, placeholder.Size);
			Assert.False(_workspace.CanUndo);
		}

		[Fact]
		public void AMaskClipsTheNodesAfterItInItsParentAgainAfterRedo()
		{
			var file = Parse(Frame("1:1", 0, Node("Below", "RECTANGLE", 10, 210, 50, 50),
				Node("Mask", "RECTANGLE", 20, 220, 100, 100, ",\"isMask\":true"), Node("Photo", "RECTANGLE", 30, 230, 200, 200)));
			_workspace.ExecuteCommand(new ImportFromFigmaCommand(_workspace, file, new Dictionary<Node, string>(), false, 1));
			// Undo followed by redo checks that the masked structure is rebuilt, not just built
			// once.
			_workspace.Undo();
			_workspace.Redo();

			var screen = _workspace.Current.GetArtboard(0);
			// Photo comes after Mask in the same parent, so it is moved inside Mask; Below comes
			// before it and is left as it was.
			Assert.Equal(new[] {"Below", "Mask"}, Enumerable.Range(0, screen.ChildrenCount).Select(i => screen.GetChild(i).ItemName));
			Assert.False(screen.GetChild(0).HasChildren);
			var mask = (Rectangle) screen.GetChild(1);
			var photo = (Rectangle) mask.GetChild(0);
			Assert.True(mask.MaskChildren);
			Assert.NotNull(mask.Content.GetComponent<RectMask2D>());
			// Photo at (30, 230) minus Mask's (20, 220) gives (10, 10).
			Assert.Equal(("Photo", 10f, 10f), (photo.ItemName, photo.X, photo.Y));
		}
	}
}
