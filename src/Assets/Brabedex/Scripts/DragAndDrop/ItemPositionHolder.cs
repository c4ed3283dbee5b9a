using Assets.Brabedex.Scripts.WorkspaceItems;
using UnityEngine;

namespace Assets.Brabedex.Scripts.DragAndDrop
{
	/// <summary>
	/// A dragged item and its local position before the drag.
	/// </summary>
	public class ItemPositionHolder
	{
		public ItemPositionHolder(ItemBase item)
		{
			Item = item;
			InitialPosition = item.transform.localPosition;
		}

		public ItemBase Item { get; }
		public Vector3 InitialPosition { get; }
	}
}
