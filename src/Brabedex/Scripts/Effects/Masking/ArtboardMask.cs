using Assets.Brabedex.Scripts.UI;

namespace Brabedex.Scripts.Effects.Masking
{
	/// <summary>
	/// Clips an artboard's items to the artboard.
	/// </summary>
	public class ArtboardMask : ItemMask<Artboard>
	{
	}
}
