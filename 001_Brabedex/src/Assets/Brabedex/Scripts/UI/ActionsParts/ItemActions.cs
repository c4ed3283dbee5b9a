using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Telriren.UnityTools.UnityExtensions;

namespace Assets.Brabedex.Scripts.UI.ActionsParts
{
	/// <summary>
	/// The actions of one item.
	/// </summary>
	public class ItemActions : IEnumerable<ItemActionBase>
	{
		private readonly ItemBase _item;
		private readonly List<ItemActionBase> _actions = new List<ItemActionBase>();

		public event Action ChangeEvent;

		public ItemActions(ItemBase item)
		{
			_item = item;
		}

		public void Add(ItemActionBase action)
		{
			if (action.Source != _item)
			{
				throw new ArgumentException("The action belongs to another item");
			}
			if (!_actions.Contains(action))
			{
				_actions.Add(action);
				ChangeEvent.Dispatch();
			}
		}

		public void Remove(ItemActionBase action)
		{
			if (_actions.Remove(action))
			{
				ChangeEvent.Dispatch();
			}
		}

		public bool Contains(ItemActionBase action)
		{
			return _actions.Contains(action);
		}

		public List<ItemActionBase> GetConflicts(ItemActionBase action)
		{
			return _actions.Where(action.ConflictsWith).ToList();
		}

		/// <summary>
		/// The transitions that lead nowhere from where the item now is.
		/// </summary>
		public RemovedActions GetInvalidTransitions()
		{
			var removed = new RemovedActions();
			removed.AddRange(_actions.OfType<ArtboardTransition>().Where(t => !t.IsValid));
			return removed;
		}

		public IEnumerator<ItemActionBase> GetEnumerator()
		{
			return _actions.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
