/*
 * Base for commands acting on one TextItem. The item is set at construction and can be read by
 * subclasses and callers.
 */
using Assets.Brabedex.Scripts.UI;
using Brabedex.Scripts.Commands;

namespace Assets.Brabedex.Scripts.TextWorkspaceItem.Commands
{
	public abstract class TextItemCommand : Command
	{
		public TextItem Item { get; private set; }

		protected TextItemCommand(Workspace workspace, TextItem item) : base(workspace)
		{
			Item = item;
		}
	}
}
