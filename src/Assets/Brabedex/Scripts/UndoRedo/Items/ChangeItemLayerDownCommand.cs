/*
 * Supplies the insert position and the deselection test to ChangeItemsLayerUpCommand, which it
 * derives from, to move grouped items lower, or to the very start, of their parent's children.
 */
using System.Collections.Generic;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Telriren.UnityUtils.Extensions;
using Assets.Brabedex.Scripts.CopyPaste;

namespace Assets.Brabedex.Scripts.UndoRedo.Items
{
	public class ChangeItemLayerDownCommand : ChangeItemsLayerUpCommand
	{
		public ChangeItemLayerDownCommand(Workspace workspace, bool moveToEnd) : base(workspace, moveToEnd) { }

		protected override InsertPosition GetInsertPosition(List<ItemBase> group, ItemBase parent, bool moveToEnd)
		{
			if (moveToEnd)
			{
				// moveToEnd targets the parent's child at index 0, whatever the group's position.
				return new InsertPosition(parent, parent.GetChild(0));
			}
			var first = group.First();
			// Otherwise it targets the previous sibling of the group's first item, one place
			// lower.
			return new InsertPosition(parent, first.PreviousSibling);
		}

		protected override bool DeselectedItemMatches(ItemBase selectedItem, ItemBase deselectedItem)
		{
			// Matches deselected items with a smaller Index: with a selected item at 3, a
			// deselected item at 1 matches and one at 5 does not.
			return deselectedItem.Index < selectedItem.Index;
		}
	}
}
