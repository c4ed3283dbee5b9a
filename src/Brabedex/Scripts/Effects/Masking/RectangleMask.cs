using Assets.Brabedex.Scripts.WorkspaceItems;

namespace Brabedex.Scripts.Effects.Masking
{
	/// <summary>
	/// Clips a rectangle's children to the rectangle.
	/// </summary>
	public class RectangleMask : ItemMask<Rectangle>
	{
	}
}
