/*
 * Keeps one item's actions in the order they were added, without duplicates. Callers use it to
 * find the actions a new one conflicts with and the artboard transitions that no longer lead
 * anywhere.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Brabedex.Scripts.UI.ActionsParts
{
	/// <summary>
	/// The actions of one item.
	/// </summary>
	public class ItemActions : IEnumerable<ItemActionBase>
	{
		private readonly List<ItemActionBase> _actions = new List<ItemActionBase>();

		public void Add(ItemActionBase action)
		{
			// Adding an action that is already present does nothing, so restoring removed actions
			// twice still keeps one copy.
			if (!_actions.Contains(action))
			{
				_actions.Add(action);
			}
		}

		public void Remove(ItemActionBase action)
		{
			_actions.Remove(action);
		}

		public List<ItemActionBase> GetConflicts(ItemActionBase action)
		{
			// The new action decides each conflict through its own ConflictsWith override, not the
			// stored actions.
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
