/*
 * Pastes text as a new text item on the selected artboard, sizing the item to fit the text in the
 * constructor before any execution, and reports it as the pasted item.
 */
using System.Collections.Generic;
using Assets.Externals.Telriren.UnityUtils.Extensions;
using Assets.Brabedex.Scripts.TextWorkspaceItem.Commands;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;

namespace Assets.Brabedex.Scripts.CopyPaste.Commands
{
	public class PasteTextCommand : AddTextItemCommand, IPasteCommand
	{
		public PasteTextCommand(Workspace workspace, string text) : base(workspace, workspace.SelectedArtboard, null)
		{
			TextItem.Text = text;
			TextItem.Resize(TextItem.GetAdjustedSize());
		}

		public List<ItemBase> GetPastedItems()
		{
			return ((ItemBase)Item).ToOneItemList();
		}
	}
}
