using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Brabedex.Scripts.Commands.RectangleCommands;
using Assets.Brabedex.Scripts.Library;
using Assets.Brabedex.Scripts.Media;
using Assets.Brabedex.Scripts.Serialization.Symbols;
using Assets.Brabedex.Scripts.UI.SymbolsList;
using Assets.Externals.Telriren.UnityUtils.Symbols.List;
using Assets.Externals.Telriren.UnityUtils.Testing.Extensions;
using Assets.Externals.Telriren.UnityUtils.Symbols.WorkspaceItem;
using Assets.Telriren.UnityUtils.UnityConstants;
using Brabedex.Scripts.Serialization.Media;
using Externals.Telriren.UnityUtils.Testing.Util;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Brabedex.Tests
{
	/// <summary>
	/// Drives the side panel of the main window: the Document, Library and Assets toggles, the
	/// symbol list, the assets view and the hierarchy.
	/// </summary>
	public class SidePanelTests : MainWindowTest
	{
		/// <summary>
		/// Paths are relative to the HierarchyAndLibrary object. A wrong path gives null, and the
		/// callers then throw when they read from it.
		/// </summary>
		private Transform Find(string path) => Object.FindObjectOfType<HierarchyAndLibrary>().transform.Find(path);

		private bool Shown(string view) => Find("ViewStack/" + view).gameObject.activeSelf;

		/// <summary>
		/// Hidden rows stay children of the list, so only active ones are counted. Every row must
		/// have a "Text" child.
		/// </summary>
		private string[] Rows(string list) =>
			Find(list).Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.Find("Text").GetComponent<Text>().text).ToArray();

		/// <summary>
		/// Throws if no active row shows that text.
		/// </summary>
		private Transform Row(string list, string text) => Find(list).Cast<Transform>().First(t => t.gameObject.activeSelf && t.Find("Text").GetComponent<Text>().text == text);

		/// <summary>
		/// Two clicks one after the other; the library tests rely on the list taking them as a
		/// double click.
		/// </summary>
		private static void DoubleClick(Component target)
		{
			Click(target);
			Click(target);
		}

		/// <summary>
		/// The key is down for one frame and up for the next, so the press and the release each
		/// land in their own frame.
		/// </summary>
		private static void Press(KeyCode key)
		{
			Input.SetKey(key, true);
			PlayerLoop.RunFrame();
			Input.SetKey(key, false);
			PlayerLoop.RunFrame();
		}

		/// <summary>
		/// Each step gets its own frame, so the pointer handlers see the move, the press, the drag
		/// and the release in that order.
		/// </summary>
		private static void Drag(Vector3 from, Vector3 to)
		{
			Input.SetMousePosition(from);
			PlayerLoop.RunFrame();
			Input.SetMouseButton(0, true);
			PlayerLoop.RunFrame();
			Input.SetMousePosition(to);
			PlayerLoop.RunFrame();
			Input.SetMouseButton(0, false);
			PlayerLoop.RunFrame();
		}

		/// <summary>
		/// Writes a 2 by 2 file, registers it, then opens the Assets view so its row exists.
		/// </summary>
		private ImageResource AddImage(string original)
		{
			WritePng(original, 2, 2);
			var manager = _workspace.MediaManager;
			var image = new ImageResource(manager, MediaResourceData.NewResource(manager, original));
			manager.AddResource(image);
			Click(Find("Header/AssetsToggle"));
			return image;
		}

		/// <summary>
		/// Also called with no names, just to open the Library view and refresh it.
		/// </summary>
		private void AddSymbols(params string[] names)
		{
			foreach (var name in names)
			{
				_workspace.Symbols.AddSymbol(new SymbolData {Name = name}, out _);
			}
			Click(Find("Header/LibraryToggle"));
			PlayerLoop.RunFrame();
		}

		[Fact]
		public void TheTogglesSwitchBetweenDocumentLibraryAndAssets()
		{
			Assert.True(Shown("Hierarchy"));
			Assert.False(Shown("Library") || Shown("Assets"));
			Click(Find("Header/LibraryToggle"));
			Assert.True(Shown("Library"));
			Assert.False(Shown("Hierarchy") || Shown("Assets"));
			Click(Find("Header/AssetsToggle"));
			Assert.True(Shown("Assets"));
			Assert.False(Shown("Library"));
			Click(Find("Header/DocumentToggle"));
			Assert.True(Shown("Hierarchy"));
			Assert.False(Shown("Assets"));
			Assert.Empty(Errors);
		}

		[Fact]
		public void TheLibraryListsSymbolsByNameSearchesAndDeletesThemWithUndo()
		{
			AddSymbols("Card", "Button", "Avatar");
			// "Main" is there already, and the rows are sorted by name.
			Assert.Equal(new[] {"Avatar", "Button", "Card", "Main"}, Rows("ViewStack/Library/List"));
			var search = Find("ViewStack/Library/Search").GetComponent<InputField>();
			// The search matches part of a name in any case, so "TTO" finds "Button".
			search.text = "TTO";
			Assert.Equal(new[] {"Button"}, Rows("ViewStack/Library/List"));
			// Cleared so the later row lookups see every symbol.
			search.text = "";

			// Putting an instance of Button in the artboard counts as a use of it.
			Artboard.AddChild(SymbolItem.Instantiate(_workspace, _workspace.Symbols.FindByName("Button")), false);
			Click(Row("ViewStack/Library/List", "Card"));
			// With Button, in use in Main, and Main, which is open.
			Object.FindObjectOfType<SymbolsListView>().SelectedIndicies = new List<int> {1, 2, 3};
			// Only Card goes, because Button is in use and Main is open. All three deletions are
			// one undo step.
			Press(KeyCode.Delete);
			Assert.Equal(new[] {"Avatar", "Button", "Main"}, Rows("ViewStack/Library/List"));
			_workspace.Undo();
			Assert.Equal(new[] {"Avatar", "Button", "Card", "Main"}, Rows("ViewStack/Library/List"));
			Assert.Empty(Errors);
		}

		[Fact]
		public void EscapeClearsTheLibrarySelection()
		{
			AddSymbols("Card");
			var list = Find("ViewStack/Library/List").GetComponent<SymbolsListView>();
			Click(Row("ViewStack/Library/List", "Card"));
			Assert.Equal("Card", list.SelectedItems.Single().Name);
			Press(KeyCode.Escape);
			Assert.Empty(list.SelectedItems);
		}

		[Fact]
		public void ADoubleClickOpensASymbolUnlessItIsOpen()
		{
			AddSymbols("Card");
			var commands = 0;
			// The second double click lands on the symbol that is already open, so it adds no
			// command and the count stays at 1.
			_workspace.CommandsChangeEvent += _ => commands++;
			DoubleClick(Row("ViewStack/Library/List", "Card"));
			Assert.Equal("Card", _workspace.Current.Data.Name);
			DoubleClick(Row("ViewStack/Library/List", "Card"));
			Assert.Equal(1, commands);
		}

		[Fact]
		public void DraggingALibraryRowIntoAnArtboardPlacesAnInstanceShowingItsDefaultArtboard()
		{
			_workspace.Symbols.AddSymbol(new SymbolData {Name = "Card"}, out var card);
			// No names, so this only opens the Library view with Card in it.
			AddSymbols();
			var artboard = _workspace.Current.DefaultArtboard;
			Vector3 row = Row("ViewStack/Library/List", "Card").gameObject.GetClickPosition();
			// A drag that ends 40 below the row places nothing and leaves no undo step.
			Drag(row, row + new Vector3(0, -40));
			Assert.Equal(0, artboard.ChildrenCount);
			Assert.False(_workspace.CanUndo);
			var corners = new Vector3[4];
			// Unity gives world corners as bottom-left, top-left, top-right, bottom-right, so the
			// drop point is 30 right of and 20 below the top-left corner.
			artboard.RectTransform.GetWorldCorners(corners);
			var drop = corners[1] + new Vector3(30, -20);
			Drag(row, drop);

			var instance = (SymbolItem) artboard.GetChild(0);
			Assert.Same(card.DefaultArtboard, instance.Artboard);
			Assert.Equal(card.DefaultArtboard.Size, instance.SizeAbs);
			Assert.True(Vector3.Distance(drop, instance.transform.position) < 0.01f);
			_workspace.Undo();
			Assert.Equal(0, artboard.ChildrenCount);
			Assert.Empty(Errors);
		}

		[Fact]
		public void AnImageHasARowWithItsUseCountAndNameAndIsDeletedWithTheDeleteKey()
		{
			var image = AddImage(Path.Combine(_workspace.MediaManager.ResourcesPath, "photo.png"));
			// One rectangle showing the image gives a use count of 1.
			AddRectangle().MediaFile = image.ResourceFileName;

			var row = Find("ViewStack/Assets/SearchTree").Cast<Transform>().Single(t => t.gameObject.activeSelf);
			var name = row.Find("InputField").GetComponent<InputField>();
			Assert.Equal("photo.png", name.text);
			var useCount = row.Find("UseCountText").GetComponent<Text>();
			Assert.Equal("1", useCount.text);
			// The pasted copy is a second use. Undo and redo move the count with it.
			_workspace.CopyPaste.Paste(_workspace.CopyPaste.Copy(), ConflictingSymbolsAction.Rename);
			Assert.Equal("2", useCount.text);
			_workspace.Undo();
			Assert.Equal("1", useCount.text);
			_workspace.Redo();
			Assert.Equal("2", useCount.text);
			image.DisplayName = "Photo";
			Assert.Equal("Photo", name.text);

			var view = Find("ViewStack/Assets").GetComponent<AssetsView>();
			Click(row);
			Assert.Same(image.Node, view.SelectedNodes.Single());
			// A click on the artboard clears the asset selection. The same holds for a simulated
			// pointer click and for Escape.
			Click(_workspace.Current.DefaultArtboard.transform);
			Assert.Empty(view.SelectedNodes);
			Click(row);
			PlayerLoop.Wait(new TestClicker { Button = MouseButton.Left }.SimulateClick(_workspace.Current.DefaultArtboard.transform));
			Assert.Empty(view.SelectedNodes);
			Click(row);
			Press(KeyCode.Escape);
			Assert.Empty(view.SelectedNodes);

			Click(row);
			Press(KeyCode.Delete);
			// The row is hidden and the resource is removed. Undo shows the same row again.
			Assert.False(row.gameObject.activeSelf);
			Assert.Null(_workspace.MediaManager.GetResourceById(image.ResourceFileName));
			_workspace.Undo();
			Assert.True(row.gameObject.activeSelf);
			Assert.Empty(Errors);
		}

		[Fact]
		public void UpdatingRereadsTheSelectedChangedImageAndUndoPutsItBack()
		{
			var original = Path.Combine(_workspace.MediaManager.ResourcesPath, "photo.png");
			var image = AddImage(original);
			Assert.Equal(new Vector2(2, 2), image.Size);
			WritePng(original, 4, 4);
			// Moves the time a minute ahead so it differs from the time recorded when the image
			// was added.
			File.SetLastWriteTimeUtc(original, System.DateTime.UtcNow.AddMinutes(1));
			var view = Find("ViewStack/Assets").GetComponent<AssetsView>();
			view.SelectNode(image.Node);
			view.UpdateSelectedAssets();
			Assert.Equal(new Vector2(4, 4), image.Size);
			Assert.False(image.IsOriginalFileChanged);
			// Undo brings back the old size and the changed flag.
			_workspace.Undo();
			Assert.Equal(new Vector2(2, 2), image.Size);
			Assert.True(image.IsOriginalFileChanged);
		}

		[Fact]
		public void AltWhileExpandingALayerExpandsItsDescendants()
		{
			// The rectangle from AddRectangle gets a second one inside it, giving two levels below
			// the artboard.
			_workspace.ExecuteCommand(new AddRectangleCommand(_workspace, AddRectangle(), null, Vector2.zero));
			var toggle = Row("ViewStack/Hierarchy", "Artboard").Find("Toggle");
			Assert.Single(Rows("ViewStack/Hierarchy"));
			// A plain click opens one level only: Artboard and Rectangle.
			Click(toggle);
			Assert.Equal(2, Rows("ViewStack/Hierarchy").Length);
			Click(toggle);
			// With Alt held, the collapsed artboard opens every level below it.
			Input.SetKey(KeyCode.LeftAlt, true);
			Click(toggle);
			Assert.Equal(new[] {"Artboard", "Rectangle", "Rectangle 2"}, Rows("ViewStack/Hierarchy"));
		}
	}
}
