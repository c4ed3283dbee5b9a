using System.Linq;
using Assets.Brabedex.Scripts.UI;

namespace Assets.Brabedex.Scripts.Commands.ArtboardCommands
{
	public static class ArtboardUtil
	{
		public const float ArtboardsGap = 50;

		/// <summary>
		/// Puts the artboard right of the current symbol's other artboards, top-aligned with them.
		/// </summary>
		public static void SetNewArtboardPosition(Artboard artboard, Workspace workspace)
		{
			var others = workspace.Current.Artboards.Where(a => a != artboard).ToList();
			if (others.Count == 0)
			{
				artboard.X = 0;
				artboard.Y = 0;
				return;
			}
			artboard.X = others.Max(a => a.X + a.Width) + ArtboardsGap;
			artboard.Y = others.Min(a => a.Y);
		}
	}
}
