using Assets.Brabedex.Scripts.WorkspaceItems;

namespace Assets.Brabedex.Scripts.CopyPaste
{
	/// <summary>
	/// A place among a parent's children: just before InsertBefore, or last when it is null.
	/// </summary>
	public class InsertPosition
	{
		public ItemBase Parent { get; }
		public ItemBase InsertBefore { get; }

		public InsertPosition(ItemBase parent, ItemBase insertBefore)
		{
			Parent = parent;
			InsertBefore = insertBefore;
		}

		public int InsertIndex => InsertBefore != null ? InsertBefore.Index : Parent.ChildrenCount;

		/// <summary>
		/// Where the item is now; null when it has no parent.
		/// </summary>
		public static InsertPosition GetCurrent(ItemBase item)
		{
			var parent = item.Parent;
			if (parent == null)
			{
				return null;
			}
			var next = item.Index + 1 < parent.ChildrenCount ? parent.GetChild(item.Index + 1) : null;
			return new InsertPosition(parent, next);
		}

		public void AddToParent(ItemBase item)
		{
			Parent.AddChildBefore(item, InsertBefore);
		}
	}
}
