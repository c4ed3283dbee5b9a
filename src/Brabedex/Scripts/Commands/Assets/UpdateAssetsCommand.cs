using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Brabedex.Scripts.Media;
using Assets.Brabedex.Scripts.UI;

namespace Brabedex.Scripts.Commands.Assets
{
	/// <summary>
	/// Reads media resources again from their original files; undo puts back what they had.
	/// </summary>
	public class UpdateAssetsCommand : Command
	{
		private readonly List<MediaResource> _resources;
		private List<(byte[], DateTime?)> _old;

		public UpdateAssetsCommand(Workspace workspace, List<MediaResource> resources) : base(workspace)
		{
			_resources = resources;
		}

		protected override void DoExecute()
		{
			_old = _resources.Select(r => r.Reload()).ToList();
		}

		protected override void DoUndo()
		{
			for (var i = 0; i < _resources.Count; i++)
			{
				_resources[i].Reload(_old[i]);
			}
		}
	}
}
