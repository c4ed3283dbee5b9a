/*
 * Pastes an image as a white rectangle on the selected artboard and reports that rectangle as the
 * pasted item.
 */
using System.Collections.Generic;
using Assets.Externals.Telriren.UnityUtils.Extensions;
using Assets.Brabedex.Scripts.Commands.RectangleCommands;
using Assets.Brabedex.Scripts.Media;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;
using UnityEngine;

namespace Assets.Brabedex.Scripts.CopyPaste.Commands
{
	public class PasteImageCommand : AddRectangleCommand, IPasteCommand
	{
		private MediaResource _image;
		public PasteImageCommand(Workspace workspace, MediaResource image) : base(workspace, workspace.SelectedArtboard, null)
		{
			Item.Color = Color.white;
			_image = image;
		}

		protected override void DoExecute()
		{
			base.DoExecute();

			// Media and size are set only on the first execution, so a redo keeps the values
			// already on Item; for example, a 640×480 image gives Width 640 and Height 480.
			if (!WasUndone)
			{
				Item.MediaFile = _image.ResourceFileName;
				Item.Width = _image.Size.x;
				Item.Height = _image.Size.y;
			}
		}
		
		public List<ItemBase> GetPastedItems()
		{
			return ((ItemBase)Item).ToOneItemList();
		}
	}
}
