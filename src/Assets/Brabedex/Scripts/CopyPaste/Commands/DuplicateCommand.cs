/*
 * Duplicates the workspace's root items by pasting a serialized snapshot of each back under its
 * parent, optionally followed by a drag. Duplicates pairs each source with its pasted copy.
 * DragCommand, when set, runs after the paste on execute and is undone before it, because it moves
 * items that the paste creates.
 */
using System.Collections.Generic;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.Utils;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Brabedex.Scripts.Commands;

namespace Assets.Brabedex.Scripts.CopyPaste.Commands
{
	public class DuplicateCommand : PasteCommandBase
	{
		public Command DragCommand;
		public readonly List<DuplicateItemData> Duplicates = new List<DuplicateItemData>();
		
		public DuplicateCommand(Workspace workspace)
			: base(workspace)
		{
			//Do not restore position of items in artboard before moving them
			DeserializationConfig.RestorePositionInArtboard = false;
			
			// Each root's insert position comes from a single DuplicateInsertData built over all
			// the roots, looked up by that root's parent.
			var roots = GroupingUtil.GetRootItems(workspace);
			var duplicateInsertData = new DuplicateInsertData(workspace, roots);
			foreach (var item in roots)
			{
				var insertPosition = duplicateInsertData.GetInsertPosition(item.Parent);
				var duplicate = new DuplicateItemData(item, insertPosition, DeserializationConfig);
				Duplicates.Add(duplicate);
				AddItem(duplicate);
			}
		}

		protected override void DoExecute()
		{
			base.DoExecute();
			DragCommand?.Execute();
		}

		protected override void DoUndo()
		{
			DragCommand?.Undo();
			base.DoUndo();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			DragCommand?.Dispose();
		}
	}
}
