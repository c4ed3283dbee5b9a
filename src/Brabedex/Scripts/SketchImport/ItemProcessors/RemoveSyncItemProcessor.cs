/*
 * Removes an existing workspace item as one undoable step of a sync. The removal data is built
 * from the item in the constructor. Execute hands the removal to it, and Undo asks the same data
 * object to restore the item.
 */
using Assets.Externals.Telriren.UnityUtils.Dialogs;
using Assets.Brabedex.Scripts.Constants;
using Assets.Brabedex.Scripts.CopyPaste;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.UndoRedo.Items;
using Assets.Brabedex.Scripts.UI.Controls;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Externals.Telriren.UnityUtils.Utils;
using Brabedex.Scripts.SyncImport;
using Brabedex.Scripts.SyncImport.Processors;
using UnityEngine;
using UnityEngine.UI;
using UIWidgets;

namespace Brabedex.Scripts.SketchImport.ItemProcessors
{
    public class RemoveSyncItemProcessor : SyncItemProcessorBase
	{
		private readonly RemoveItemData _data;
		public override ItemBase Item { get; }

		public RemoveSyncItemProcessor(SyncCommandBase command, ItemBase item) : base(command)
		{
			Item = item;
			// The removal data is created together with the processor, so the item's state is
			// taken when the processor is built rather than when Execute runs.
			_data = new RemoveItemData(item);
		}

		public override void Execute(Workspace workspace)
        {
            _data.Execute(workspace);
        }

        public override void Undo(Workspace workspace)
        {
            _data.RestoreItem(workspace);
        }
    }
}
