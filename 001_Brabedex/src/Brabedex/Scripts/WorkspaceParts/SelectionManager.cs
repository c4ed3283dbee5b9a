using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Brabedex.Scripts.UI.ActionsParts;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Telriren.UnityTools.UnityExtensions;

namespace Brabedex.Scripts.WorkspaceParts
{
	/// <summary>
	/// The selected items of the workspace, and the selected transition.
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

		public event Action ChangeEvent;

		public IEnumerable<Entry> SelectedItems => _entries;
		public IEnumerable<ItemBase> Items => _entries.Select(e => e.Item);
		public ArtboardTransition SelectedTransition { get; private set; }

		public bool IsSelected(ItemBase item)
		{
			return _entries.Any(e => e.Item == item);
		}

		public void SelectItems(List<ItemBase> items)
		{
			_entries.Clear();
			_entries.AddRange(items.Distinct().Select(i => new Entry(i)));
			ChangeEvent.Dispatch();
		}

		/// <summary>
		/// Deselects the item and its descendants.
		/// </summary>
		public void Deselect(ItemBase item)
		{
			var items = item.ToList();
			if (_entries.RemoveAll(e => items.Contains(e.Item)) > 0)
			{
				ChangeEvent.Dispatch();
			}
		}

		public void SelectTransition(ArtboardTransition transition)
		{
			SelectedTransition = transition;
			ChangeEvent.Dispatch();
		}

		public void DeselectTransition()
		{
			SelectTransition(null);
		}
	}
}
