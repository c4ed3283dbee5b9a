/*
 * Undoable toggle of an item's hidden flag; the constructor records the current value.
 */
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Brabedex.Scripts.UI;

namespace Assets.Brabedex.Scripts.UndoRedo.Items
{
	public class ChangeItemHiddenCommand : ItemCommand
	{
		private readonly bool _oldValue;

		public ChangeItemHiddenCommand(Workspace workspace, ItemBase item)
			: base(workspace, item)
		{
			_oldValue = item.IsHidden;
		}

		protected override void DoExecute()
		{
			// Based on the stored value, not the current one, so every execute gives the same
			// result: stored false always sets true.
			Item.IsHidden = !_oldValue;
		}

		protected override void DoUndo()
		{
			Item.IsHidden = _oldValue;
		}
	}
}
