/*
 * Base for commands that act on one item, which is given at construction and exposed as Item.
 */
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Brabedex.Scripts.Commands;

namespace Assets.Brabedex.Scripts.UndoRedo.Items
{
	public abstract class ItemCommand : Command
	{
		public ItemBase Item { get; }

		protected ItemCommand(Workspace workspace, ItemBase item) : base(workspace)
		{
			Item = item;
		}
	}
}
