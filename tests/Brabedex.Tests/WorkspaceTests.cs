using System;
using System.Linq;
using Assets.Brabedex.Scripts.Commands.ArtboardCommands;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.UI.ActionsParts;
using Assets.Brabedex.Scripts.UI.ActionsParts.Transitions;
using Assets.Brabedex.Scripts.UndoRedo.Actions;
using Assets.Brabedex.Scripts.UndoRedo.Items;
using Assets.Brabedex.Scripts.UndoRedo.Transitions;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Brabedex.Scripts.Utils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Brabedex.Tests
{
	public class WorkspaceTests : MainWindowTest
	{
		// Items enumerate themselves, so they are compared by reference here.
		private static void AssertOrder(ItemBase parent, params ItemBase[] items)
		{
			// The count is checked first, because the element-wise check below would pass if the
			// parent had extra children.
			Assert.Equal(items.Length, parent.ChildrenCount);
			Assert.True(items.Select((item, i) => item == parent.GetChild(i)).All(same => same));
		}

		[Fact]
		public void StartOpensOneSymbolWithOneEmptyArtboard()
		{
			var root = _workspace.GetComponentInParent<Root>();
			Assert.Same(_workspace, root.Workspace);
			Assert.NotNull(root.GetComponent<Canvas>());
			Assert.NotNull(root.GetComponent<GraphicRaycaster>());
			Assert.Single(_workspace.Symbols.Symbols);
			Assert.Equal(1, _workspace.Current.ArtboardsCount);
			Assert.False(Artboard.HasChildren);
			Assert.True(Artboard.gameObject.activeInHierarchy);
			Assert.Equal(new Vector2(375, 667), Artboard.Size);
			Assert.Same(Artboard, _workspace.SelectedArtboard);
			// Several frames are run so that errors raised after startup still reach Errors.
			PlayerLoop.RunFrames(30);
			Assert.Empty(Errors);
		}

		[Fact]
		public void AddedRectanglesStackUpAndUndoTakesTheLastAway()
		{
			var lower = AddRectangle();
			var upper = AddRectangle(new Vector2(10, 20));
			AssertOrder(Artboard, lower, upper);
			Assert.Equal(new[] {"Rectangle", "Rectangle 2"}, new[] {lower.ItemName, upper.ItemName});
			// A 100-wide rectangle is centred on the 375-wide artboard, giving an X of 137.5.
			Assert.Equal((375 - 100) / 2f, lower.X);
			Assert.Equal(20, upper.Y);
			// Item Y grows downward while anchoredPosition y grows upward, so 20 maps to -20.
			Assert.Equal(-20, upper.RectTransform.anchoredPosition.y);
			Assert.Same(upper, _workspace.Selection.Items.Single());

			_workspace.Undo();
			Assert.Equal(1, Artboard.ChildrenCount);
			Assert.Same(lower, _workspace.Selection.Items.Single());
			_workspace.Redo();
			Assert.Same(upper, Artboard.GetChild(1));
			Assert.Equal(20, upper.Y);
		}

		[Fact]
		public void HidingUndoesAndRedoes()
		{
			var item = AddRectangle();
			_workspace.ExecuteCommand(new ChangeItemHiddenCommand(_workspace, item));
			Assert.True(item.IsHidden);
			Assert.False(item.gameObject.activeInHierarchy);
			_workspace.Undo();
			Assert.False(item.IsHidden);
			Assert.True(item.gameObject.activeInHierarchy);
			_workspace.Redo();
			Assert.True(item.IsHidden);
		}

		[Fact]
		public void ItemsMoveDownOrToTheBottomAndBackButTheBottomOneStays()
		{
			var a = AddRectangle();
			var b = AddRectangle();
			var c = AddRectangle();
			Select(a, c);
			// Index 0 is the bottom. Moving down one step leaves a, already at the bottom, in
			// place while c drops below b.
			_workspace.ExecuteCommand(new ChangeItemLayerDownCommand(_workspace, false));
			AssertOrder(Artboard, a, c, b);
			Select(b, c);
			// Moving to the bottom keeps the selected items' relative order: from a, c, b this
			// gives c, b, a.
			_workspace.ExecuteCommand(new ChangeItemLayerDownCommand(_workspace, true));
			AssertOrder(Artboard, c, b, a);
			_workspace.Undo();
			AssertOrder(Artboard, a, c, b);
		}

		[Fact]
		public void NewTransitionReplacesTheOldOneUntilUndone()
		{
			var item = AddRectangle();
			var target = AddArtboard();
			var old = new ArtboardTransition(item, target);
			_workspace.ExecuteCommand(new AddActionCommand(_workspace, old));
			var replacement = new ArtboardTransition(item, target);
			_workspace.ExecuteCommand(new AddActionCommand(_workspace, replacement));
			Assert.Equal(new ItemActionBase[] {replacement}, item.Actions);
			// Adding a transition turns on the transitions display, and undoing the first
			// transition turns it off again.
			Assert.True(_workspace.TopPanel.IsTransitionsOn);

			_workspace.Undo();
			Assert.Equal(new ItemActionBase[] {old}, item.Actions);
			_workspace.Undo();
			Assert.Empty(item.Actions);
			Assert.False(_workspace.TopPanel.IsTransitionsOn);
		}

		[Fact]
		public void TransitionValueChangesAndComesBack()
		{
			var transition = new ArtboardTransition(AddRectangle(), AddArtboard());
			var oldValue = transition.Transition;
			var newValue = new PropertyTransition {Duration = 1};
			_workspace.ExecuteCommand(new ChangeTransitionCommand(_workspace, transition, oldValue, newValue));
			Assert.Same(newValue, transition.Transition);
			_workspace.Undo();
			Assert.Same(oldValue, transition.Transition);
		}

		[Fact]
		public void NewCommandDropsTheRedoHistory()
		{
			var undone = AddRectangle();
			_workspace.Undo();
			Assert.True(_workspace.CanRedo);
			AddRectangle();
			Assert.False(_workspace.CanRedo);
			// A frame is run so the destroyed rectangle is actually gone before IsAlive is
			// checked.
			PlayerLoop.RunFrame();
			Assert.False(undone.IsAlive);
			// The dropped redo history means Redo changes nothing.
			_workspace.Redo();
			Assert.Equal(1, Artboard.ChildrenCount);
		}

		[Fact]
		public void UnhideItemShowsOnlyInsideItsBlock()
		{
			var item = AddRectangle();
			item.IsHidden = true;
			using (new UnhideItem(item))
			{
				Assert.False(item.IsHidden);
			}
			Assert.True(item.IsHidden);
		}

		[Fact]
		public void ResizingArtboardsMovesItemsAndUndoes()
		{
			var item = AddRectangle(new Vector2(10, 10));
			var second = AddArtboard();
			var symbol = _workspace.Current;
			var from = new SizeAndOffset(symbol.Properties.ArtboardSize, Vector2.zero);
			var to = new SizeAndOffset(new Vector2(800, 600), Vector2.zero);
			_workspace.ExecuteCommand(new ResizeArtboardsCommand(_workspace, symbol, from, to, new Vector2(5, 5)));
			Assert.Equal(new Vector2(800, 600), second.Size);
			// The offset of (5, 5) is added to the item's position: 10 + 5 = 15 on each axis.
			Assert.Equal(new Vector2(15, 15), new Vector2(item.X, item.Y));
			_workspace.Undo();
			Assert.Equal(new Vector2(375, 667), Artboard.Size);
			Assert.Equal(new Vector2(375, 667), symbol.Properties.ArtboardSize);
			// Undo restores the item's position as well as the artboard size.
			Assert.Equal(10, item.X);
		}

		[Fact]
		public void UndoWithoutHistoryDoesNothing()
		{
			_workspace.Undo();
			_workspace.Redo();
			Assert.Equal(1, _workspace.Current.ArtboardsCount);
		}

		[Fact]
		public void ArtboardsAndItemsKeepTheirPlaces()
		{
			var item = AddRectangle();
			// Only artboards may sit directly under the symbol root, and items cannot hold
			// artboards.
			Assert.Throws<InvalidOperationException>(() => _workspace.Current.Root.AddChild(item, false));
			Assert.Throws<InvalidOperationException>(() => item.AddChild(AddArtboard(), false));
		}

		[Fact]
		public void TransitionToTheItemsOwnArtboardIsInvalid()
		{
			var item = AddRectangle();
			var valid = new ArtboardTransition(item, AddArtboard());
			var invalid = new ArtboardTransition(item, Artboard);
			valid.Add();
			invalid.Add();
			// Only transitions pointing at the item's own artboard are collected. Remove and
			// Restore act on that set alone.
			var removed = item.GetInvalidTransitionsWithChildren();
			Assert.Equal(new ItemActionBase[] {invalid}, removed.Actions);
			removed.Remove();
			Assert.Equal(new ItemActionBase[] {valid}, item.Actions);
			removed.Restore();
			Assert.Equal(2, item.Actions.Count());
		}

		[Fact]
		public void PropertiesReadAndWriteByName()
		{
			var item = AddRectangle();
			// The value is passed as a long but read back as a float, so the property converts by
			// type.
			item.SetPropertyValue(nameof(ItemProperty.Width), 250L);
			Assert.Equal(250f, item.Properties["Width"].GetValue(item));
			Assert.Contains(nameof(ItemProperty.ShadowBlur), item.Properties.Keys);
			// Not every member is exposed by name: LocalPosition is absent from the property
			// table.
			Assert.DoesNotContain(nameof(Item.LocalPosition), item.Properties.Keys);
		}
	}
}
