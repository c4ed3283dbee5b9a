using System.Collections.Generic;
using Assets.Brabedex.Scripts.Media;
using Assets.Brabedex.Scripts.UI;

namespace Brabedex.Scripts.Commands.Assets
{
	/// <summary>
	/// Takes media resources out of the document; undo puts them back.
	/// </summary>
	public class DeleteAssetsCommand : Command
	{
		private readonly List<MediaResource> _resources;

		public DeleteAssetsCommand(Workspace workspace, List<MediaResource> resources) : base(workspace)
		{
			_resources = resources;
		}

		protected override void DoExecute()
		{
			_resources.ForEach(Workspace.MediaManager.RemoveResource);
		}

		protected override void DoUndo()
		{
			_resources.ForEach(Workspace.MediaManager.AddResource);
		}
	}
}
