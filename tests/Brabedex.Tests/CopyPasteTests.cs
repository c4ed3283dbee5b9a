using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Brabedex.Scripts.Commands.RectangleCommands;
using Assets.Brabedex.Scripts.CopyPaste.Commands;
using Assets.Brabedex.Scripts.DragAndDrop;
using Assets.Brabedex.Scripts.Media;
using Assets.Brabedex.Scripts.Serialization.Symbols;
using Assets.Brabedex.Scripts.TextWorkspaceItem;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.UI.ActionsParts;
using Assets.Brabedex.Scripts.UI.SymbolsList;
using Assets.Brabedex.Scripts.UndoRedo.Actions;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Externals.Telriren.UnityUtils.Symbols.WorkspaceItem;
using Brabedex.Scripts.DragAndDrop;
using UnityEngine;
using Xunit;

namespace Brabedex.Tests
{
	public class CopyPasteTests : MainWindowTest
	{
		private static readonly string Originals = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly List<string> _folders = new List<string> {Directory.CreateDirectory(Originals).FullName};

		public override void Dispose()
		{
			_folders.ForEach(f => Directory.Delete(f, true));
			base.Dispose();
		}

		private Workspace Reopen()
		{
			_folders.Add(_workspace.MediaManager.ResourcesPath);
			PlayerLoop.Reset();
			return _workspace = OpenMain();
		}

		private Item AddRectangle(ItemBase parent, string name, float x = 0, float y = 0)
		{
			var command = new AddRectangleCommand(_workspace, parent, null, new Vector2(x, y));
			_workspace.ExecuteCommand(command);
			command.Item.ItemName = name;
			return command.Item;
		}

		private static string NewPng(int width, int height) => WritePng(Path.Combine(Originals, Path.GetRandomFileName() + ".png"), width, height);

		private SymbolItem AddInstance(SymbolData symbol)
		{
			var instance = SymbolItem.Instantiate(_workspace, symbol);
			Artboard.AddChild(instance, false);
			instance.ForceLoadArtboard(symbol.GetSymbol().GetArtboard(0));
			return instance;
		}

		[Theory]
		[InlineData(ConflictingSymbolsAction.Replace)]
		[InlineData(ConflictingSymbolsAction.Rename)]
		public void ItemsWithASymbolInstancePasteIntoADocumentWithAnotherVersionOfTheSymbol(ConflictingSymbolsAction action)
		{
			_workspace.Symbols.AddSymbol(new SymbolData {Name = "Button", Version = 2}, out var button);
			AddRectangle(button.GetArtboard(0), "Face");
			var card = AddRectangle(Artboard, "Card", 30, 40);
			Select(card, AddInstance(button.Data));
			var text = _workspace.CopyPaste.Copy();

			Reopen().Symbols.AddSymbol(new SymbolData {Name = "Button", Version = 1}, out var old);
			var oldInstance = AddInstance(old.Data);
			var pasted = _workspace.CopyPaste.Paste(text, action).GetPastedItems();

			Assert.Equal(new[] {"Card", "Button"}, pasted.Select(i => i.ItemName));
			Assert.True(pasted.SequenceEqual(_workspace.Selection.Items));
			Assert.True(pasted.All(i => i.Parent == Artboard));
			Assert.Equal(new Vector2(30, 40), new Vector2(((Item) pasted[0]).X, ((Item) pasted[0]).Y));
			var symbol = ((SymbolItem) pasted[1]).SymbolData;
			Assert.Equal(2, symbol.Version);
			Assert.Equal("Face", symbol.GetSymbol().GetArtboard(0).GetChild(0).ItemName);
			var replace = action == ConflictingSymbolsAction.Replace;
			Assert.Equal(replace ? "Button" : "Button 2", symbol.Name);
			Assert.Same(replace ? symbol : old.Data, _workspace.Symbols.FindByName("Button"));
			Assert.Same(replace ? symbol : old.Data, oldInstance.SymbolData);

			_workspace.Undo();
			Assert.Equal(1, Artboard.ChildrenCount);
			Assert.Equal(new[] {"Main", "Button"}, _workspace.Symbols.Symbols.Select(s => s.Name));
			Assert.Same(old.Data, _workspace.Symbols.FindByName("Button"));
			Assert.Same(old.Data, oldInstance.SymbolData);
			Assert.Same(old.GetArtboard(0), oldInstance.Artboard);
			Assert.Empty(Errors);
		}

		[Fact]
		public void TextAndImagePasteAsNewItems()
		{
			var text = (TextItem) _workspace.CopyPaste.Paste("Hello", ConflictingSymbolsAction.Rename).GetPastedItems().Single();
			Assert.Equal("Hello", text.Text);
			Assert.Equal(text.GetAdjustedSize(), text.SizeAbs);

			var image = (Item) _workspace.CopyPaste.PasteImage(NewPng(640, 480)).GetPastedItems().Single();
			Assert.Equal(new Vector2(640, 480), image.SizeAbs);
			Assert.Equal(Color.white, (Color) image.Color);
			Assert.NotNull(image.Image.sprite);
			Assert.Same(image, _workspace.Selection.Items.Single());

			_workspace.Undo();
			_workspace.Undo();
			Assert.False(Artboard.HasChildren);
		}

		[Fact]
		public void PastedRectangleBringsItsImageIntoTheOtherDocument()
		{
			var image = (Item) _workspace.CopyPaste.PasteImage(NewPng(64, 32)).GetPastedItems().Single();
			var text = _workspace.CopyPaste.Copy();

			var pasted = (Item) Reopen().CopyPaste.Paste(text, ConflictingSymbolsAction.Rename).GetPastedItems().Single();
			Assert.IsType<ImageResource>(pasted.Media.Resource);
			Assert.Same(pasted.Media.Resource, _workspace.MediaManager.GetResourceById(image.MediaFile));
			Assert.Equal(new Vector2(64, 32), pasted.Media.Size);
			Assert.Equal(1, pasted.Media.Resource.UseCount);
		}

		[Fact]
		public void PastedArtboardGoesRightOfTheOthersAndKeepsItsPlaceOnRedo()
		{
			Select(Artboard);
			var pasted = (Artboard) _workspace.CopyPaste.Paste(_workspace.CopyPaste.Copy(), ConflictingSymbolsAction.Rename).GetPastedItems().Single();
			Assert.Equal(new Vector2(375 + 50, 0), new Vector2(pasted.X, pasted.Y));
			_workspace.Undo();
			_workspace.Redo();
			Assert.Same(pasted, _workspace.Current.GetArtboard(1));
			Assert.Equal(new Vector2(375 + 50, 0), new Vector2(pasted.X, pasted.Y));
		}

		[Fact]
		public void DuplicatedGroupDraggedIntoASecondArtboardTakesItsChildNames()
		{
			var group = AddRectangle(Artboard, "Group", 10, 10);
			AddRectangle(group, "Icon");
			AddRectangle(group, "Label");
			var second = AddArtboard();
			Select(group);
			var duplicate = new DuplicateCommand(_workspace);
			_workspace.ExecuteCommand(duplicate);
			var copy = duplicate.Duplicates.Single().PastedItem;
			Assert.Same(copy, Artboard.GetChild(1));
			copy.GetChild(1).ItemName = "Label 2";

			var holder = new ItemPositionHolder(copy);
			copy.transform.position = second.transform.position;
			duplicate.DragCommand = new DuplicateToOtherArtboardCommand(_workspace, new List<ItemPositionHolder> {holder}, second, duplicate.Duplicates);
			duplicate.DragCommand.Execute();
			Assert.Same(second, copy.Parent);
			Assert.Equal(new[] {"Group", "Icon", "Label"}, copy.Select(i => i.ItemName));

			_workspace.Undo();
			Assert.False(second.HasChildren);
			Assert.Equal(1, Artboard.ChildrenCount);
		}

		[Fact]
		public void ItemDraggedToTheArtboardItsTransitionLeadsToLosesTheTransitionUntilUndone()
		{
			var item = AddRectangle(Artboard, "Button", 20, 30);
			var second = AddArtboard();
			var transition = new ArtboardTransition(item, second);
			_workspace.ExecuteCommand(new AddActionCommand(_workspace, transition));
			var holder = new ItemPositionHolder(item);
			var drop = second.transform.TransformPoint(new Vector3(5, -5));
			item.transform.position = drop;

			_workspace.ExecuteCommand(new DragToOtherArtboardCommand(_workspace, new List<ItemPositionHolder> {holder}, second));
			Assert.Same(second, item.Parent);
			Assert.True((drop - item.transform.position).magnitude < 0.01f);
			Assert.Empty(item.Actions);

			_workspace.Undo();
			Assert.Same(Artboard, item.Parent);
			Assert.Equal(new Vector2(20, 30), new Vector2(item.X, item.Y));
			Assert.Equal(new ItemActionBase[] {transition}, item.Actions);
		}
	}
}
