using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;

namespace Assets.Brabedex.Scripts.CopyPaste
{
	/// <summary>
	/// Removes an item and puts it back where it was when this was made.
	/// </summary>
	public class RemoveItemData
	{
		private readonly ItemBase _item;
		private readonly InsertPosition _position;

		public RemoveItemData(ItemBase item)
		{
			_item = item;
			_position = InsertPosition.GetCurrent(item);
		}

		public void Execute(Workspace workspace)
		{
			_item.Remove(workspace);
		}

		public void RestoreItem(Workspace workspace)
		{
			_position.AddToParent(_item);
		}
	}
}
