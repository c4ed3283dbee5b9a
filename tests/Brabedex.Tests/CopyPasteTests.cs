/*
 * Exercises copy, paste, duplicate and drag between artboards in a workspace opened by the
 * MainWindowTest base, and checks the items, symbols, media and transitions after each command and
 * again after undo and redo. The string from Copy is handed back to Paste. Reopen swaps _workspace
 * for a freshly opened one, so the same text can be pasted into a separate document. Images are
 * written as PNG files under a temporary folder shared by the class. Every folder in _folders,
 * including the media folders of workspaces left by Reopen, is deleted in Dispose.
 */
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
using Assets.Brabedex.Scripts.UI.ActionsParts.Transitions;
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
		/// <summary>
		/// Static, so every test instance shares one random temp folder for its PNG files. Dispose
		/// deletes the folder after each test, and the CreateDirectory call in the initializer
		/// below makes it again for the next instance.
		/// </summary>
		private static readonly string Originals = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly List<string> _folders = new List<string> {Directory.CreateDirectory(Originals).FullName};

		/// <summary>
		/// Deletes every listed folder with its contents, then runs the base clean-up.
		/// </summary>
		public override void Dispose()
		{
			_folders.ForEach(f => Directory.Delete(f, true));
			base.Dispose();
		}

		/// <summary>
		/// Queues the current workspace's media folder for deletion, resets PlayerLoop, and opens a
		/// new main workspace that replaces _workspace and is returned. Copied text can then be
		/// pasted into a separate document.
		/// </summary>
		private Workspace Reopen()
		{
			_folders.Add(_workspace.MediaManager.ResourcesPath);
			PlayerLoop.Reset();
			return _workspace = OpenMain();
		}

		/// <summary>
		/// Adds the rectangle through ExecuteCommand so it is part of the undo history, then names
		/// it outside any command.
		/// </summary>
		private Item AddRectangle(ItemBase parent, string name, float x = 0, float y = 0)
		{
			var command = new AddRectangleCommand(_workspace, parent, null, new Vector2(x, y));
			_workspace.ExecuteCommand(command);
			command.Item.ItemName = name;
			return command.Item;
		}

		private static string NewPng(int width, int height) => WritePng(Path.Combine(Originals, Path.GetRandomFileName() + ".png"), width, height);

		/// <summary>
		/// Places a new instance on the given artboard, or on the test's Artboard when none is
		/// given, and loads the symbol's first artboard into it.
		/// </summary>
		private SymbolItem AddInstance(SymbolData symbol, Artboard artboard = null)
		{
			var instance = SymbolItem.Instantiate(_workspace, symbol);
			(artboard ?? Artboard).AddChild(instance, false);
			instance.ForceLoadArtboard(symbol.GetSymbol().GetArtboard(0));
			return instance;
		}

		/// <summary>
		/// Gives the first child of the first artboard of the instance's symbol, cast to
		/// SymbolItem: the instance nested inside that symbol.
		/// </summary>
		private static SymbolItem Nested(ItemBase instance) => (SymbolItem) ((SymbolItem) instance).SymbolData.GetSymbol().GetArtboard(0).GetChild(0);

		[Theory]
		[InlineData(ConflictingSymbolsAction.Replace)]
		[InlineData(ConflictingSymbolsAction.Rename)]
		public void ItemsWithANestedSymbolInstancePasteIntoANewDocumentAndOneWithAnotherVersionOfTheSymbol(ConflictingSymbolsAction action)
		{
			// This Button is version 2. A version 1 Button added later to the new document makes
			// the pasted one conflict with it.
			_workspace.Symbols.AddSymbol(new SymbolData {Name = "Button", Version = 2}, out var button);
			AddRectangle(button.GetArtboard(0), "Face", 5, 6);
			_workspace.Symbols.AddSymbol(new SymbolData {Name = "Badge"}, out var badge);
			// Badge holds a Button instance at X 15, so copying a Badge instance must carry both
			// symbols.
			AddInstance(button.Data, badge.GetArtboard(0)).X = 15;
			var card = AddRectangle(Artboard, "Card", 30, 40);
			Select(card, AddInstance(badge.Data));
			var text = _workspace.CopyPaste.Copy();

			// Pasted items come in copy order, Card then Badge, so index 1 is the Badge instance.
			// Its nested Button must use the new document's Button symbol and keep X 15.
			var nested = Nested(Reopen().CopyPaste.Paste(text, action).GetPastedItems()[1]);
			Assert.Same(_workspace.Symbols.FindByName("Button"), nested.SymbolData);
			Assert.Equal(15, nested.X);
			// Takes back the first paste before a version 1 Button is added, so the second paste
			// meets the conflict.
			_workspace.Undo();

			_workspace.Symbols.AddSymbol(new SymbolData {Name = "Button", Version = 1}, out var old);
			var oldInstance = AddInstance(old.Data);
			var pasted = _workspace.CopyPaste.Paste(text, action).GetPastedItems();

			Assert.Equal(new[] {"Card", "Badge"}, pasted.Select(i => i.ItemName));
			Assert.True(pasted.SequenceEqual(_workspace.Selection.Items));
			Assert.True(pasted.All(i => i.Parent == Artboard));
			Assert.Equal(new Vector2(30, 40), new Vector2(((Item) pasted[0]).X, ((Item) pasted[0]).Y));
			var symbol = Nested(pasted[1]).SymbolData;
			Assert.Equal(2, symbol.Version);
			var face = (Item) symbol.GetSymbol().GetArtboard(0).GetChild(0);
			Assert.Equal("Face", face.ItemName);
			Assert.Equal(new Vector2(5, 6), new Vector2(face.X, face.Y));
			// With Replace, the pasted symbol takes the name Button and the existing instance
			// moves onto it. With Rename, it is named Button 2 and the old symbol and its instance
			// stay as they were.
			var replace = action == ConflictingSymbolsAction.Replace;
			Assert.Equal(replace ? "Button" : "Button 2", symbol.Name);
			Assert.Same(replace ? symbol : old.Data, _workspace.Symbols.FindByName("Button"));
			Assert.Same(replace ? symbol : old.Data, oldInstance.SymbolData);

			// One undo takes back the whole paste. Only the old instance stays, the symbol list is
			// back to Main and Button, and the old instance again shows the old symbol's first
			// artboard.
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
			// Plain text that holds no copied items pastes as a single TextItem sized to fit the
			// text.
			var text = (TextItem) _workspace.CopyPaste.Paste("Hello", ConflictingSymbolsAction.Rename).GetPastedItems().Single();
			Assert.Equal("Hello", text.Text);
			Assert.Equal(text.GetAdjustedSize(), text.SizeAbs);

			// A PNG pastes as a white rectangle named Rectangle, at the image's pixel size and
			// with a sprite, and it becomes the selection.
			var image = (Item) _workspace.CopyPaste.PasteImage(NewPng(640, 480)).GetPastedItems().Single();
			Assert.Equal(new Vector2(640, 480), image.SizeAbs);
			Assert.Equal("Rectangle", image.ItemName);
			Assert.Equal(Color.white, (Color) image.Color);
			Assert.NotNull(image.Image.sprite);
			Assert.Same(image, _workspace.Selection.Items.Single());

			// Each paste is its own undo step, so two undos clear the artboard.
			_workspace.Undo();
			_workspace.Undo();
			Assert.False(Artboard.HasChildren);
		}

		[Fact]
		public void PastedRectangleBringsItsImageIntoTheOtherDocument()
		{
			var image = (Item) _workspace.CopyPaste.PasteImage(NewPng(64, 32)).GetPastedItems().Single();
			var text = _workspace.CopyPaste.Copy();

			// The paste into the new document must bring the image in as an ImageResource under
			// the same id, at 64 x 32, with a use count of one.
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
			// Pasting a selected artboard gives a new artboard, not an item inside one.
			var pasted = (Artboard) _workspace.CopyPaste.Paste(_workspace.CopyPaste.Copy(), ConflictingSymbolsAction.Rename).GetPastedItems().Single();
			Assert.Equal(new Vector2(375 + 50, 0), new Vector2(pasted.X, pasted.Y));
			// Undo then redo must put back the same artboard object as the second artboard, at the
			// same place.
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
			AddRectangle(Artboard, "Solo", 200, 300);
			var second = AddArtboard();
			// Selects the group and Solo, which is the artboard's second child.
			Select(group, Artboard.GetChild(1));
			var duplicate = new DuplicateCommand(_workspace);
			_workspace.ExecuteCommand(duplicate);
			// The copies keep the originals' positions. The group's copy lands as the artboard's
			// third child, after Group and Solo.
			var copies = duplicate.Duplicates.Select(d => (Item) d.PastedItem).ToList();
			Assert.Equal(new[] {new Vector2(10, 10), new Vector2(200, 300)}, copies.Select(c => new Vector2(c.X, c.Y)));
			var copy = copies[0];
			Assert.Same(copy, Artboard.GetChild(2));
			// Renames a child of the copy, so the drag below can be seen to give back the source's
			// name Label.
			copy.GetChild(1).ItemName = "Label 2";

			var holder = new ItemPositionHolder(copy);
			copy.transform.position = second.transform.position;
			// The drag is attached to the duplicate as its DragCommand and run directly, not
			// through ExecuteCommand. The single undo below must then remove both copies, leaving
			// Group and Solo.
			duplicate.DragCommand = new DuplicateToOtherArtboardCommand(_workspace, new List<ItemPositionHolder> {holder}, second, duplicate.Duplicates);
			duplicate.DragCommand.Execute();
			Assert.Same(second, copy.Parent);
			// Expects three names: the copy's own and those of its two children.
			Assert.Equal(new[] {"Group", "Icon", "Label"}, copy.Select(i => i.ItemName));

			_workspace.Undo();
			Assert.False(second.HasChildren);
			Assert.Equal(2, Artboard.ChildrenCount);
			_workspace.Redo();
			Assert.Same(second, copy.Parent);
			Assert.Equal(new Vector2(200, 300), new Vector2(copies[1].X, copies[1].Y));
		}

		[Fact]
		public void PastedItemKeepsItsTransitionWhileTheTargetIsAnotherArtboardOfTheSymbol()
		{
			var item = AddRectangle(Artboard, "Button", 20, 30);
			var second = AddArtboard();
			// Adds a transition to the second artboard with duration 0.8 directly, without a
			// command. It still travels with the copied text.
			new ArtboardTransition(item, second, new PropertyTransition {Duration = 0.8f}).Add();
			var text = _workspace.CopyPaste.Copy();

			var pasted = _workspace.CopyPaste.Paste(text, ConflictingSymbolsAction.Rename).GetPastedItems().Single();
			var transition = (ArtboardTransition) pasted.Actions.Single();
			Assert.Same(second, transition.Target);
			Assert.Equal(0.8f, transition.Transition.Duration);
			_workspace.Undo();
			_workspace.Redo();
			Assert.Same(transition, pasted.Actions.Single());

			// Pasting into the artboard the transition leads to, or into a new document that lacks
			// that artboard, must drop the transition.
			Select(second);
			Assert.Empty(_workspace.CopyPaste.Paste(text, ConflictingSymbolsAction.Rename).GetPastedItems().Single().Actions);
			Assert.Empty(Reopen().CopyPaste.Paste(text, ConflictingSymbolsAction.Rename).GetPastedItems().Single().Actions);
		}

		[Fact]
		public void ItemDraggedToTheArtboardItsTransitionLeadsToLosesTheTransitionUntilUndone()
		{
			var item = AddRectangle(Artboard, "Button", 20, 30);
			var second = AddArtboard();
			var transition = new ArtboardTransition(item, second);
			_workspace.ExecuteCommand(new AddActionCommand(_workspace, transition));
			// The holder is built while the item still sits at its start. Only afterwards does the
			// transform move to a point 5 right and 5 down in the second artboard's local space.
			var holder = new ItemPositionHolder(item);
			var drop = second.transform.TransformPoint(new Vector3(5, -5));
			item.transform.position = drop;

			// Dropping the item on the artboard its transition targets must keep the world drop
			// point within 0.01 and remove the transition. Undo then restores the parent, the
			// position (20, 30) and the same transition object.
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
