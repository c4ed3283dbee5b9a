using Assets.Brabedex.Scripts.UI;
using Brabedex.Scripts.Video;
using UnityEngine;

namespace Brabedex.Scripts.WorkspaceParts
{
	/// <summary>
	/// The prototype's preview, as its videos are recorded.
	/// </summary>
	public class Preview
	{
		private readonly Workspace _workspace;

		public Preview(Workspace workspace)
		{
			_workspace = workspace;
		}

		/// <summary>
		/// The artboard's size, scaled down so its long side is at most the settings' video
		/// resolution, in even pixels.
		/// </summary>
		public Vector2 VideoResolution
		{
			get
			{
				var size = _workspace.Current.Properties.ArtboardSize;
				var scale = Mathf.Min(1, BrabedexData.Instance.MaxVideoResolution / Mathf.Max(size.x, size.y));
				return new Vector2(FfmpegTask.Even(size.x * scale), FfmpegTask.Even(size.y * scale));
			}
		}
	}
}
