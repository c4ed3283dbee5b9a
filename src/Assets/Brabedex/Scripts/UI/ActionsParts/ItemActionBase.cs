using Assets.Brabedex.Scripts.WorkspaceItems;

namespace Assets.Brabedex.Scripts.UI.ActionsParts
{
	/// <summary>
	/// Something an item does in the prototype (for example a transition on click). It is made
	/// for one source item and is in effect while added to the source's actions.
	/// </summary>
	public abstract class ItemActionBase
	{
		public ItemBase Source { get; }

		protected ItemActionBase(ItemBase source)
		{
			Source = source;
		}

		/// <summary>
		/// An item has at most one action of a kind: a new one replaces the others.
		/// </summary>
		public virtual bool ConflictsWith(ItemActionBase other)
		{
			return other != this && other.GetType() == GetType();
		}

		public virtual bool IsValid => Source.IsAlive;

		public void Add()
		{
			Source.Actions.Add(this);
		}

		public void Remove()
		{
			Source.Actions.Remove(this);
		}

		/// <summary>
		/// Drops the action for good.
		/// </summary>
		public virtual void Destroy()
		{
			if (Source.IsAlive)
			{
				Remove();
			}
		}
	}
}
