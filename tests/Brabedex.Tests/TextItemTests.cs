using System;
using System.Collections.Generic;
using System.Reflection;
using Assets.Brabedex.Scripts.Constants;
using Assets.Brabedex.Scripts.Serialization.Items;
using Assets.Brabedex.Scripts.Serialization.Json;
using Assets.Brabedex.Scripts.TextWorkspaceItem;
using Assets.Brabedex.Scripts.TextWorkspaceItem.Commands;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Brabedex.Scripts.Serialization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Brabedex.Tests
{
	/// <summary>
	/// Covers text items: naming from their text, fitting their size, scalers, the caret mesh and
	/// serialization.
	/// </summary>
	public class TextItemTests : MainWindowTest
	{
		private TextItem AddText()
		{
			// Placed at the artboard's origin through a command, so Undo removes it.
			var command = new AddTextItemCommand(_workspace, Artboard, Vector2.zero);
			_workspace.ExecuteCommand(command);
			return (TextItem) command.Item;
		}

		// Types into the focused field (focusing selects all, so typing replaces the text).
		private static void Focus(TextItem item, string typed)
		{
			// The field must be interactable to take focus.
			item.Input.interactable = true;
			item.Input.ActivateInputField();
			UnityEngine.Input.SetInputString(typed);
			PlayerLoop.RunFrame();
			// Cleared so the same string is not typed again in the next frame.
			UnityEngine.Input.SetInputString("");
		}

		// Edits the text as a user does, then records the edit as the editor does when it ends.
		private ChangeTextCommand Type(TextItem item, string text)
		{
			// Read before typing, so the command can undo to it.
			var old = item.Text;
			Focus(item, text);
			item.Input.DeactivateInputField();
			item.Input.interactable = false;
			var command = new ChangeTextCommand(_workspace, item, old, item.Input.text);
			_workspace.ExecuteCommand(command);
			return command;
		}

		private static float RightEdge(Item item)
		{
			var corners = new Vector3[4];
			item.RectTransform.GetWorldCorners(corners);
			// Corner 2 is the top-right one in world space.
			return corners[2].x;
		}

		private static Mesh CaretMesh(InputField field)
		{
			// Reads a non-public property of InputField, so it depends on that name in
			// UnityEngine.UI.
			return (Mesh) typeof(InputField).GetProperty("mesh", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(field);
		}

		[Fact]
		public void AddedTextHasTheDefaultFontAndBlackTextUntilUndone()
		{
			var item = AddText();

			Assert.Same(Artboard, item.ParentArtboard);
			Assert.Equal(WorkspaceConstants.DefaultFont, item.Font);
			Assert.Equal(Color.black, (Color) item.Color);
			_workspace.Undo();
			Assert.Equal(0, Artboard.ChildrenCount);
		}

		[Fact]
		public void ChangingTextNamesTheItemsAfterTheirFirstLineUniquelyAndUndoRestores()
		{
			var first = AddText();
			var firstName = first.ItemName;
			var second = AddText();
			var secondName = second.ItemName;

			// The name is the first line cut to 12 characters. The second item's same name gets "
			// 2" to keep it unique.
			Assert.True(Type(first, "Hello wonderful world\nand more").IsNameChanged);
			Type(second, "Hello wonderful world");

			Assert.Equal("Hello wonderful world\nand more", first.Text);
			Assert.Equal("Hello wonder", first.ItemName);
			Assert.Equal("Hello wonder 2", second.ItemName);
			_workspace.Undo();
			_workspace.Undo();
			Assert.Equal(new[] {"", ""}, new[] {first.Text, second.Text});
			Assert.Equal(new[] {firstName, secondName}, new[] {first.ItemName, second.ItemName});
		}

		[Fact]
		public void EmptyTextGivesNoRename()
		{
			var item = AddText();
			var name = item.ItemName;

			var command = Type(item, "");

			Assert.False(command.IsNameChanged);
			Assert.Equal(name, item.ItemName);
		}

		[Fact]
		public void NameFollowsOnlyTheFirstTextChange()
		{
			var item = AddText();
			Type(item, "Hello");
			// Only the first change names the item.
			Type(item, "World");
			Assert.Equal("Hello", item.ItemName);
		}

		[Fact]
		public void FittingARightAlignedTextKeepsItsRightEdgeAndLeavesFittingItemsOut()
		{
			var item = AddText();
			item.Align = TextAnchor.UpperRight;
			Type(item, "Hello");
			var lower = AddText();
			lower.Align = TextAnchor.LowerRight;
			Type(lower, "Hello");
			var fitting = AddText();
			// Already fitting its text, so the command leaves it out and it raises no property
			// change.
			fitting.Resize(fitting.TextSize);
			var changes = new List<ItemProperty>();
			fitting.PropertyChangeEvent += (_, property) => changes.Add(property);
			var right = RightEdge(item);
			Select(item, fitting, lower);

			_workspace.ExecuteCommand(new AdjustSizeCommand(_workspace));

			// "Hello": 5 glyphs of 7 (half of 14) by one line of 14, plus a margin of 2.
			Assert.Equal(new Vector2(37, 16), item.SizeAbs);
			Assert.True(item.IsSizeJust);
			Assert.Equal(right, RightEdge(item), 3);
			Assert.Equal(right, RightEdge(lower), 3);
			Assert.Empty(changes);
			_workspace.Undo();
			// Undo brings back the default 100 by 20.
			Assert.Equal(new Vector2(100, 20), item.SizeAbs);
			Assert.Equal(right, RightEdge(item), 3);
			Assert.Equal(right, RightEdge(lower), 3);
		}

		[Fact]
		public void AdjustedSizeOfAFlippedTextKeepsItsSigns()
		{
			var item = AddText();
			Type(item, "Hi\nthere");
			item.Resize(new Vector2(-100, 20));

			// "there" is 5 glyphs of 7 plus 2, which gives 37, and two lines of 14 plus 2, which
			// gives 30.
			Assert.Equal(new Vector2(37, 30), item.TextSize);
			Assert.False(item.IsSizeJust);
			Assert.Equal(new Vector2(-37, 30), item.GetAdjustedSize());
			item.Resize(item.GetAdjustedSize());
			Assert.True(item.IsSizeJust);
			Assert.Equal(new Vector2(-37, 30), item.SignedSize);
		}

		[Fact]
		public void AutosizeScalerStepsTheFontByPowersOf12AndScalesItBack()
		{
			var item = AddText();
			var scaler = item.gameObject.AddComponent<TextItemAutosizeScaler>();
			var scaleObject = item.RectTransform.Find("ScaleObject");
			// Zooms as seen on screen, through the canvas's own scale.
			var canvasScale = item.transform.root.lossyScale.x;

			_workspace.ScrollableContainer.Zoom = 1.5f / canvasScale;
			PlayerLoop.RunFrame();

			// 1.5 is nearest 1.2^2 = 1.44: 14 x 1.44 gives 20, drawn at 14 / 20 of its size.
			Assert.Equal(20, item.Input.textComponent.fontSize);
			Assert.Equal(0.7f, scaleObject.localScale.x, 4);
			// The field is widened by the inverse of the scale, so it still spans 100 on screen.
			Assert.Equal(100, ((RectTransform) item.Input.transform).rect.width * 0.7f, 3);
			_workspace.ScrollableContainer.Zoom = 1.1f / canvasScale;
			PlayerLoop.RunFrame();
			// 1.1 is nearest 1.2^1: 14 x 1.2 = 16.8, rounded to 17.
			Assert.Equal(17, item.Input.textComponent.fontSize);
			_workspace.ScrollableContainer.Zoom = 1 / canvasScale;
			PlayerLoop.RunFrame();
			Assert.Equal(14, item.Input.textComponent.fontSize);
			Assert.Equal(1, scaleObject.localScale.x);
			Assert.Equal(14, scaler.BaseFontSize);

			// 0.58 is nearest 1.2^-3: bases 14 and 13 both give 8, and 13 is drawn at 13 / 8.
			_workspace.ScrollableContainer.Zoom = 0.58f / canvasScale;
			PlayerLoop.RunFrame();
			scaler.BaseFontSize = 13;
			Assert.Equal(8, item.Input.textComponent.fontSize);
			Assert.Equal(1.625f, scaleObject.localScale.x, 4);
			Assert.Equal(100, ((RectTransform) item.Input.transform).rect.width * 1.625f, 3);
		}

		[Fact]
		public void StaticScalerSetsTheFontSizeAndMeasuresAtIt()
		{
			var item = AddText();
			var scaler = item.GetComponent<TextItemStaticScaler>();
			Type(item, "Hello");

			scaler.BaseFontSize = 20;

			Assert.Equal(20, item.FontSize);
			// Measured at 20: 5 glyphs of 10 by one line of 20.
			Assert.Equal(new Vector2(50, 20), scaler.GetTextSize());
		}

		[Fact]
		public void FocusedFieldDrawsTheSelectionThenTheCaretInItsMesh()
		{
			var item = AddText();
			Type(item, "Hello");

			Focus(item, "");
			var mesh = CaretMesh(item.Input);

			// The caret object is the field's first child.
			Assert.Equal("InputField Input Caret", item.Input.transform.GetChild(0).name);
			// The whole text is selected: one quad over its 5 glyphs and its line.
			Assert.Equal(new[] {new Vector3(0, -14), new Vector3(35, -14), new Vector3(35, 0), new Vector3(0, 0)}, mesh.vertices);
			Assert.Equal((Color32) item.Input.selectionColor, mesh.colors32[0]);
			// "A!" replaces the selected text, so the caret sits after 2 glyphs at x 14 and is 1
			// wide.
			UnityEngine.Input.SetInputString("A!");
			PlayerLoop.RunFrame();
			Assert.Equal(new[] {new Vector3(14, -14), new Vector3(15, -14), new Vector3(15, 0), new Vector3(14, 0)}, mesh.vertices);
			Assert.Equal((Color32) item.Input.caretColor, mesh.colors32[0]);
			item.Input.DeactivateInputField();
			PlayerLoop.RunFrame();
			// Once the field loses focus the mesh draws nothing.
			Assert.Empty(mesh.vertices);
		}

		[Fact]
		public void TextItemDataBringsBackTheText()
		{
			var item = AddText();
			Type(item, "Hi\nthere");
			item.Font = "Roboto";
			item.FontStyle = FontStyle.Bold;
			item.Align = TextAnchor.UpperCenter;
			item.FontSize = 20;
			item.Color = Color.red;

			// Goes through JSON as the base type and comes back as TextItemData. Pasting gives a
			// new item that is marked as renamed.
			var json = BrabedexJsonUtil.SerializeToText((ItemBaseData) item.Serialize(null));
			var data = BrabedexJsonUtil.DeserializeFromText<ItemBaseData>(json);
			var pasted = (TextItem) data.Paste(_workspace.Current, Artboard, 0, new DeserializationConfig());

			Assert.IsType<TextItemData>(data);
			Assert.NotSame(item, pasted);
			Assert.Equal(("Hi\nthere", "Roboto", FontStyle.Bold, TextAnchor.UpperCenter, 20), (pasted.Text, pasted.Font, pasted.FontStyle, pasted.Align, pasted.FontSize));
			Assert.Equal(Color.red, (Color) pasted.Color);
			Assert.True(pasted.WasRenamed);
		}

		[Fact]
		public void TextItemTakesNoChildren()
		{
			var item = AddText();
			var rectangle = AddRectangle();

			// Adding any child to a text item throws.
			Assert.Throws<InvalidOperationException>(() => item.AddChild(rectangle, false));
		}
	}
}
