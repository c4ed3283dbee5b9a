using System.IO;
using Assets.Brabedex.Scripts.Constants;
using Assets.Brabedex.Scripts.Media;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Brabedex.Scripts.Serialization.Media;
using Brabedex.Scripts.SyncImport.Data;

namespace Brabedex.Scripts.SyncImport
{
	/// <summary>
	/// Gives a rectangle its layer's exported image, copied at once into the media folder as
	/// &lt;ImportFolder&gt;/&lt;Id&gt;.png (the export folder is deleted after the sync); undo gives back
	/// the media it had. Nothing for a layer without graphics.
	/// </summary>
	public class UpdateSyncResource
	{
		private readonly MediaManager _manager;
		private readonly ImageResource _resource;
		private MediaResource _oldResource;
		private string _oldMedia;

		public UpdateSyncResource(SyncCommandBase command, Workspace workspace, ISyncNode layer)
		{
			if (!layer.HasGraphics)
			{
				return;
			}
			_manager = workspace.MediaManager;
			var file = command.ImportFolder + "/" + layer.Id + BrabedexFileConstants.PNGExtension;
			var path = _manager.GetFullPath(file);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			var source = SyncUtil.ImagePath(command, layer);
			File.Copy(source, path, true);
			_resource = new ImageResource(_manager, MediaResourceData.NewSketchResource(_manager, source, layer.Name, file));
		}

		public void Execute(Rectangle rectangle)
		{
			if (_resource == null)
			{
				return;
			}
			_oldMedia = rectangle.MediaFile;
			_oldResource = _manager.GetResourceById(_oldMedia);
			_manager.AddResource(_resource);
			rectangle.SetMedia(_resource.ResourceFileName);
		}

		public void Undo(Rectangle rectangle)
		{
			if (_resource == null)
			{
				return;
			}
			_manager.RemoveResource(_resource);
			if (_oldResource != null)
			{
				_manager.AddResource(_oldResource);
			}
			rectangle.SetMedia(_oldMedia);
		}
	}
}
