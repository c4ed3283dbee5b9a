/*
 * The kinds of item the hierarchy tells apart, including the artboards' root.
 */
namespace Assets.Brabedex.Scripts.Hierarchy
{
	public enum ItemType
	{
		Artboard,
		Rectangle,
		Text,
		Symbol,
		ArtboardsRoot
	}
}
