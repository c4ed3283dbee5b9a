/*
 * Places one serialized item into the workspace and keeps the resulting instance, so that undo and
 * redo move the same object instead of deserializing again. The first Execute deserializes under
 * the insert parent; later calls re-add the kept item and restore its properties. Dispose destroys
 * the item if it still exists.
 */
using Brabedex.Scripts.Serialization;
using Assets.Brabedex.Scripts.Commands.ArtboardCommands;
using Assets.Brabedex.Scripts.Serialization;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Telriren2D.Util.Resources;

namespace Assets.Brabedex.Scripts.CopyPaste.Commands
{
	public class PasteItemData : DisposableBase
	{
		public readonly ISerializedItemData Item;
		public ItemBase PastedItem { get; private set; }
		private readonly InsertPosition _insertPosition;
		private readonly DeserializationConfig _config;
		
		public PasteItemData(ISerializedItemData item, InsertPosition insertPosition, DeserializationConfig config)
		{
			Item = item;
			_insertPosition = insertPosition;
			_config = config;
			PastedItem = null;
		}
		
		public ISerializable Execute(Workspace workspace)
		{
			// PastedItem is unset until the first paste, so this branch runs only once; a new
			// artboard is then placed through ArtboardUtil.
			if (!PastedItem)
			{
				PastedItem = (ItemBase)Item.Paste(workspace.Current, _insertPosition.Parent, _insertPosition.InsertIndex, _config);

				if (PastedItem is Artboard artboard)
				{
					ArtboardUtil.SetNewArtboardPosition(artboard, workspace);
				}
			}
			else
			{
				// The artboard position is read before re-adding and written back after the
				// properties are restored, so a redo keeps the position from the first paste.
				var artboardPosition = (PastedItem as Artboard)?.ArtboardPosition;
				_insertPosition.Parent.AddChildBefore(PastedItem, _insertPosition.InsertBefore);

				Item.RestoreProperties(PastedItem, _config);
				
				if (artboardPosition != null)
				{
					((Artboard)PastedItem).ArtboardPosition = artboardPosition.Value;
				}
			}
			

			return PastedItem;
		}

		public void RestoreItemsDependent(Workspace workspace, bool wasUndone)
		{
			if (!wasUndone)
			{
				Item.RestoreItemsDependent(workspace.Current, PastedItem, _config);
				DeleteInvalidTransitions();
			}
		}
		
		private void DeleteInvalidTransitions()
		{
			foreach (var pasted in PastedItem)
			{
				pasted.Actions.GetInvalidTransitions().Remove();
			}
		}

		/// <summary>
		/// Only removes the item; the instance stays alive for redo until Dispose.
		/// </summary>
		public void Undo(Workspace workspace)
		{
			PastedItem.Remove(workspace);
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (PastedItem)
			{
				PastedItem.Destroy();
			}
		}
	}
}
