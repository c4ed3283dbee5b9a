using Assets.Brabedex.Scripts.CopyPaste;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;

namespace Assets.Brabedex.Scripts.UndoRedo.Items
{
	/// <summary>
	/// Takes an item out of the document and puts it back in the place it had when this was made.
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
