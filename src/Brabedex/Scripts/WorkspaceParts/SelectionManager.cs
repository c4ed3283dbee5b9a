using System.Collections.Generic;
using System.Linq;
using Assets.Brabedex.Scripts.WorkspaceItems;

namespace Brabedex.Scripts.WorkspaceParts
{
	/// <summary>
	/// The selected items of the workspace.
	/// </summary>
	public class SelectionManager
	{
		public class Entry
		{
			public readonly ItemBase Item;

			public Entry(ItemBase item)
			{
				Item = item;
			}
		}

		private readonly List<Entry> _entries = new List<Entry>();

		public IEnumerable<Entry> SelectedItems => _entries;
		public IEnumerable<ItemBase> Items => _entries.Select(e => e.Item);
		public void SelectItems(List<ItemBase> items)
		{
			_entries.Clear();
			_entries.AddRange(items.Distinct().Select(i => new Entry(i)));
		}

		/// <summary>
		/// Deselects the item and its descendants.
		/// </summary>
		public void Deselect(ItemBase item)
		{
			var items = item.ToList();
			_entries.RemoveAll(e => items.Contains(e.Item));
		}

		/// <summary>
		/// Transitions are not selectable here; adding an action still asks for this.
		/// </summary>
		public void DeselectTransition()
		{
		}
	}
}
