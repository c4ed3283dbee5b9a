/*
 * Tests of the JSON form of documents and their restoration. CardDocument builds a sample with a
 * symbol, two artboards, a styled rectangle with a transition and a symbol instance, then writes
 * it to text. That text is then parsed and pasted into a freshly opened main window. Other tests
 * cover colour parsing, the JSON shown by the sample screen, view state, path data, paste options,
 * property value types and the enumeration of data trees. RoundTrip writes a value to text with
 * BrabedexJsonUtil and reads it back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Brabedex.Scripts.CopyPaste.TransferObjects;
using Assets.Brabedex.Scripts.EditPath;
using Assets.Brabedex.Scripts.Easing;
using Assets.Brabedex.Scripts.Serialization;
using Assets.Brabedex.Scripts.Serialization.Items;
using Assets.Brabedex.Scripts.Serialization.Json;
using Assets.Brabedex.Scripts.Serialization.Symbols;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.UI.ActionsParts;
using Assets.Brabedex.Scripts.UI.ActionsParts.Transitions;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Externals.Telriren.UnityUtils.Symbols.WorkspaceItem;
using Brabedex.Scripts.Serialization;
using Brabedex.Scripts.Serialization.Path;
using Brabedex.Scripts.WorkspaceParts;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Brabedex.Tests
{
	public class SerializationTests : MainWindowTest
	{
		/// <summary>
		/// With 0.2, 0.4 and 0.6 of 255 giving 51, 102 and 153, this colour is written as
		/// #336699ff.
		/// </summary>
		private static readonly Color Blue = new Color(0.2f, 0.4f, 0.6f, 1);

		private Workspace NewWorkspace()
		{
			// The old world is discarded, and _workspace is replaced so that Dispose deletes the
			// new workspace's media folder.
			PlayerLoop.Reset();
			return _workspace = OpenMain();
		}

		private ArtboardsRootData Serialize(SymbolData symbol)
		{
			return (ArtboardsRootData) symbol.GetSymbol().Root.Serialize(new WorkspaceSerializationConfig(_workspace));
		}

		private static T RoundTrip<T>(T data)
		{
			return BrabedexJsonUtil.DeserializeFromText<T>(BrabedexJsonUtil.SerializeToText(data));
		}

		private string CardDocument()
		{
			var main = _workspace.Current.Data;
			// The symbol gets a second artboard holding a rectangle at (5, 6), which the instance
			// shows below.
			_workspace.Symbols.AddSymbol(new SymbolData {Name = "Button"}, out var button);
			var pressed = button.CreateArtboard();
			button.Root.AddChild(pressed, false);
			AddRectangle(new Vector2(5, 6), pressed);
			var second = AddArtboard();
			var card = AddRectangle(new Vector2(30, 40), Artboard);
			card.ItemName = "Card";
			card.Color = Blue;
			card.Width = 120;
			// The transition goes from the card on the first artboard to the second artboard and
			// lasts 0.8.
			new ArtboardTransition(card, second, new PropertyTransition {Duration = 0.8f}).Add();
			var instance = SymbolItem.Instantiate(_workspace, button.Data);
			_workspace.Current.GetArtboard(1).AddChild(instance, false);
			instance.ForceLoadArtboard(pressed);
			instance.Resize(new Vector2(80, 40));
			// Each Artboards property is filled from the live items before the document is
			// written.
			main.Artboards = Serialize(main);
			button.Data.Artboards = Serialize(button.Data);
			var data = new WorkspaceData {Root = main};
			data.Symbols.Add(button.Data);
			return BrabedexJsonUtil.SerializeToText(data);
		}

		[Fact]
		public void DocumentIsRestoredFromItsJsonIntoANewWorkspace()
		{
			var text = CardDocument();
			Assert.Contains("\"#336699ff\"", text);

			var data = BrabedexJsonUtil.DeserializeFromText<WorkspaceData>(text);
			// The symbol is registered in the new workspace before any artboard is pasted, and the
			// instance is expected to point at this same SymbolData.
			var workspace = NewWorkspace();
			workspace.Symbols.AddSymbol(data.Symbols.Single(), out var button);
			var existing = workspace.Current.GetArtboard(0);
			// Mapping the name "Artboard" to the existing artboard makes the paste reuse it
			// instead of adding a third one.
			var config = new DeserializationConfig(new Dictionary<string, ItemBase> {{"Artboard", existing}});
			var artboards = data.Root.Artboards.Children;
			var pasted = artboards.Select((a, i) => (ItemBase) a.Paste(workspace.Current, workspace.Current.Root, i, config)).ToList();
			// All artboards are pasted before this second pass. That way the transition on the
			// first artboard can resolve its target, the second artboard.
			for (var i = 0; i < artboards.Count; i++)
			{
				artboards[i].RestoreItemsDependent(workspace.Current, pasted[i], config);
			}

			Assert.Equal(2, button.ArtboardsCount);
			Assert.Equal(2, workspace.Current.ArtboardsCount);
			Assert.Same(existing, workspace.Current.GetArtboard(0));
			// Both artboard names are recorded, including the reused one.
			Assert.Equal(new[] {"Artboard", "Artboard 2"}, config.DeserializedArtboards.Keys);
			var card = (Item) workspace.Current.GetArtboard(0).GetChild(0);
			Assert.Equal("Card", card.ItemName);
			Assert.Equal(Blue, (Color) card.Color);
			// The width of 120 was set, while the height of 100 is the one the rectangle was
			// created with.
			Assert.Equal(new Vector2(120, 100), card.SizeAbs);
			Assert.Equal(new Vector2(30, 40), new Vector2(card.X, card.Y));
			var transition = (ArtboardTransition) card.Actions.Single();
			Assert.Same(workspace.Current.GetArtboard(1), transition.Target);
			Assert.Equal(0.8f, transition.Transition.Duration);
			var face = (Item) button.GetArtboard(1).GetChild(0);
			Assert.Equal(new Vector2(5, 6), new Vector2(face.X, face.Y));
			var instance = (SymbolItem) workspace.Current.GetArtboard(1).GetChild(0);
			Assert.Same(button.Data, instance.SymbolData);
			Assert.Same(button.GetArtboard(1), instance.Artboard);
			Assert.Equal(new Vector2(80, 40), instance.SizeAbs);
			Assert.Empty(Errors);
		}

		[Fact]
		public void ColourWithoutHashIsReportedAsAFailure()
		{
			var text = CardDocument().Replace("\"#336699ff\"", "\"336699ff\"");
			var error = Assert.Throws<FormatException>(() => BrabedexJsonUtil.DeserializeFromText<WorkspaceData>(text));
			// A colour without the leading # fails the whole read with a FormatException that
			// names the rule.
			Assert.Contains("Color has to start with \"#\"", error.Message);
		}

		[Fact]
		public void SerializationTestScreenShowsTheJsonOfASampleDocument()
		{
			SceneManager.LoadScene("SerializationTest");
			PlayerLoop.RunFrame();
			var text = UnityEngine.Object.FindObjectOfType<InputField>().text;

			var data = BrabedexJsonUtil.DeserializeFromText<WorkspaceData>(text);
			foreach (var symbol in data.Symbols.Append(data.Root))
			{
				var rectangle = symbol.Artboards.Children.Single().Children.Single();
				Assert.IsType<RectangleData>(rectangle);
				// JSON integers come back as long, so the width is compared with 317L.
				Assert.Equal(317L, rectangle.PropertyValues["Width"]);
				Assert.Equal((Color) new SerializableColor(255, 255, 255, 255), (Color) (SerializableColor) rectangle.PropertyValues["Color"]);
			}
			Assert.Single(data.Symbols);
			Assert.Contains("\"#ffffffff\"", text);
			Assert.Empty(Errors);
		}

		[Fact]
		public void WorkspaceViewStateIsSavedAndRestored()
		{
			_workspace.ScrollableContainer.ContentPosition = new Vector2(10, -20);
			_workspace.ScrollableContainer.Zoom = 0.5f;
			_workspace.TopPanel.IsTransitionsOn = true;
			var text = BrabedexJsonUtil.SerializeToText(new ClipboardData(new WorkspaceProperties(_workspace)));
			// The $type field names the wrapped type, so the data can be read back as
			// WorkspaceProperties.
			Assert.Contains("\"$type\": \"WorkspaceProperties\"", text);

			var workspace = NewWorkspace();
			var properties = (WorkspaceProperties) BrabedexJsonUtil.DeserializeFromText<ClipboardData>(text).Data;
			properties.Load(workspace);
			Assert.Equal(new Vector2(10, -20), workspace.ScrollableContainer.ContentPosition);
			Assert.Equal(0.5f, workspace.ScrollableContainer.Zoom);
			Assert.True(workspace.TopPanel.IsTransitionsOn);
		}

		[Fact]
		public void PathKeepsTheSelectedArtboardAndFallsBackToTheDefaultOne()
		{
			var second = AddArtboard();
			AddRectangle(Vector2.zero, second);
			var scroll = new ScrollPosition {Zoom = 2};
			var path = new List<PathItem> {new PathItem(_workspace, _workspace.Current.Data, second, scroll)};

			var data = RoundTrip(new PathData(_workspace, path));
			// The selected artboard is stored by its name.
			Assert.Equal("Artboard 2", data.SelectedArtboard);
			var item = data.Items.Single().Deserialize(_workspace);
			Assert.Same(second, item.SelectedArtboard);
			Assert.Equal(2, item.ScrollPosition.Zoom);
			data.Items[0].Artboard = "Gone";
			// An artboard name that no longer exists falls back to the document's default
			// artboard.
			Assert.Same(_workspace.Current.DefaultArtboard, data.Items[0].Deserialize(_workspace).SelectedArtboard);
		}

		[Fact]
		public void PasteSkipsIgnoredPropertiesAndMovesAReusedItemOnlyWhenAsked()
		{
			var artboard = _workspace.Current.GetArtboard(0);
			var rectangle = AddRectangle(new Vector2(30, 0));
			rectangle.SketchId = "layer-1";
			var data = RoundTrip((ItemBaseData) rectangle.Serialize(null));
			rectangle.X = 50;
			// Each call makes a new config that reuses the rectangle for its name and ignores
			// SketchId.
			DeserializationConfig Reusing() => new DeserializationConfig(new Dictionary<string, ItemBase> {{"Rectangle", rectangle}}, new List<string> {"SketchId"});

			var config = Reusing();
			Assert.Same(rectangle, data.Paste(_workspace.Current, artboard, 0, config));
			// Pasting onto a reused item returns that item and leaves its X at 50.
			Assert.Equal(50, rectangle.X);
			var pasted = (Item) data.Paste(_workspace.Current, artboard, 2, config);
			Assert.Null(pasted.SketchId);
			// A second paste through the same config makes a new item; its SketchId is dropped as
			// ignored, and it keeps the serialized X of 30.
			Assert.Equal(30, pasted.X);
			config = Reusing();
			config.RestorePositionInArtboard = true;
			data.Paste(_workspace.Current, artboard, 0, config);
			// With RestorePositionInArtboard set, the reused rectangle is moved back to the
			// serialized X of 30.
			Assert.Equal(30, rectangle.X);
		}

		[Fact]
		public void PropertyValuesComeBackAsPlainValuesAndSharedEasings()
		{
			var data = new RectangleData();
			data.PropertyValues.Add("Width", 317);
			data.PropertyValues.Add("Opacity", 50f);
			data.PropertyValues.Add("IsHidden", true);
			data.PropertyValues.Add("SketchId", null);
			data.PropertyValues.Add("Easing", Easings.GetEasing(EasingPreset.EaseIn));

			var values = RoundTrip(data).PropertyValues;
			// An int comes back as long and a float as double, while bool and null are kept as
			// they are.
			Assert.Equal(317L, values["Width"]);
			Assert.Equal(50.0, values["Opacity"]);
			Assert.Equal(true, values["IsHidden"]);
			Assert.Null(values["SketchId"]);
			// An easing comes back as the same shared instance that Easings returns.
			Assert.Same(Easings.GetEasing(EasingPreset.EaseIn), values["Easing"]);
		}

		[Fact]
		public void DataEnumeratesItselfAndItsDescendants()
		{
			var root = new ArtboardsRootData();
			var artboard = new ArtboardData();
			var symbol = new SymbolItemData {SymbolName = "Button"};
			root.Children.Add(artboard);
			artboard.Children.Add(symbol);
			// Data enumerates itself, so the sequence is compared by reference.
			Assert.True(root.SequenceEqual(new ItemBaseData[] {root, artboard, symbol}));
			// Read back through the base type, the tree still holds a SymbolItemData with its
			// symbol name.
			Assert.Equal("Button", RoundTrip<ItemBaseData>(root).OfType<SymbolItemData>().Single().SymbolName);
		}
	}
}
