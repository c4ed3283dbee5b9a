/*
 * Sets an item's name on execute and puts back the old name on undo.
 */
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;

namespace Assets.Brabedex.Scripts.UndoRedo.Items
{
	public class RenameItemCommand : ItemCommand
	{
		private readonly string _oldName;
		private readonly string _newName;

		public RenameItemCommand(Workspace workspace, ItemBase item, string newName) : base(workspace, item)
		{
			// The old name is read when the command is created, not when it runs.
			_oldName = item.ItemName;
			_newName = newName;
		}

		protected override void DoExecute()
		{
			Item.ItemName = _newName;
		}

		protected override void DoUndo()
		{
			Item.ItemName = _oldName;
		}
	}
}
