/*
 * Reduces the live selection to its topmost items, so a command acting on a group does not also
 * act on the group's selected descendants.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;

namespace Assets.Brabedex.Scripts.Utils
{
	public static class GroupingUtil
	{
		/// <summary>
		/// The selected items that have no selected ancestor.
		/// </summary>
		public static List<ItemBase> GetRootItems(Workspace workspace)
		{
			var selected = workspace.Selection.Items.Where(i => i.IsAlive).ToList();
			return selected.Where(i => !HasAncestorIn(i, selected)).ToList();
		}

		private static bool HasAncestorIn(ItemBase item, List<ItemBase> items)
		{
			// Walks up through every ancestor, not just the parent, so a selected grandparent also
			// excludes the item.
			for (var parent = item.Parent; parent != null; parent = parent.Parent)
			{
				if (items.Contains(parent))
				{
					return true;
				}
			}
			return false;
		}
	}
}
