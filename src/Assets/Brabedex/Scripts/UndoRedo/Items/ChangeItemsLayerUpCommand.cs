using System.Collections.Generic;
using System.Linq;
using Assets.Brabedex.Scripts.CopyPaste;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.Utils;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Brabedex.Scripts.Commands;

namespace Assets.Brabedex.Scripts.UndoRedo.Items
{
	/// <summary>
	/// Moves the selected items one layer up (to the top with moveToEnd), each parent's group
	/// together. Items with no unselected sibling to pass stay; undo restores the old order.
	/// </summary>
	public class ChangeItemsLayerUpCommand : Command
	{
		private readonly bool _moveToEnd;
		private readonly List<ItemBase> _items;
		private readonly Dictionary<ItemBase, List<ItemBase>> _oldOrders = new Dictionary<ItemBase, List<ItemBase>>();

		public ChangeItemsLayerUpCommand(Workspace workspace, bool moveToEnd) : base(workspace)
		{
			_moveToEnd = moveToEnd;
			_items = GroupingUtil.GetRootItems(workspace);
		}

		protected override void DoExecute()
		{
			_oldOrders.Clear();
			foreach (var byParent in _items.Where(i => i.Parent != null).GroupBy(i => i.Parent))
			{
				var parent = byParent.Key;
				var siblings = parent.Children.ToList();
				var group = byParent
					.Where(i => siblings.Any(s => !_items.Contains(s) && DeselectedItemMatches(i, s)))
					.OrderBy(i => i.Index)
					.ToList();
				if (group.Count == 0)
				{
					continue;
				}
				_oldOrders[parent] = siblings;
				var position = GetInsertPosition(group, parent, _moveToEnd);
				group.ForEach(position.AddToParent);
			}
		}

		protected override void DoUndo()
		{
			foreach (var pair in _oldOrders)
			{
				pair.Value.ForEach(child => pair.Key.AddChild(child, false));
			}
		}

		/// <summary>
		/// With moveToEnd the group goes last; otherwise just after the sibling that follows the
		/// group's last item.
		/// </summary>
		protected virtual InsertPosition GetInsertPosition(List<ItemBase> group, ItemBase parent, bool moveToEnd)
		{
			var last = group.Last();
			if (moveToEnd || last.Index + 2 >= parent.ChildrenCount)
			{
				return new InsertPosition(parent, null);
			}
			return new InsertPosition(parent, parent.GetChild(last.Index + 2));
		}

		/// <summary>
		/// Whether the unselected sibling is one the selected item moves past: one above it.
		/// </summary>
		protected virtual bool DeselectedItemMatches(ItemBase selectedItem, ItemBase deselectedItem)
		{
			return deselectedItem.Index > selectedItem.Index;
		}
	}
}
