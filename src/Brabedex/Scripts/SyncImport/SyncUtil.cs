using System.IO;
using Assets.Brabedex.Scripts.Constants;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Brabedex.Scripts.SyncImport.Data;
using UnityEngine;

namespace Brabedex.Scripts.SyncImport
{
	public static class SyncUtil
	{
		/// <summary>
		/// The layer's image as the tool exported it: &lt;ImportPath&gt;/&lt;Id&gt;.png.
		/// </summary>
		public static string ImagePath(SyncCommandBase command, ISyncNode layer)
		{
			return Path.Combine(command.ImportPath, layer.Id + BrabedexFileConstants.PNGExtension);
		}

		/// <summary>
		/// The image's size in points: it was exported at the scale factor.
		/// </summary>
		public static void SizeByImage(SyncCommandBase command, Rectangle rectangle, ISyncNode layer)
		{
			var texture = new Texture2D(2, 2);
			texture.LoadImage(File.ReadAllBytes(ImagePath(command, layer)));
			rectangle.Width = texture.width / command.ScaleFactor;
			rectangle.Height = texture.height / command.ScaleFactor;
		}
	}
}
