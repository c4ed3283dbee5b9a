/*
 * Specializes ItemTransform for a TextItem, passing the item to the base constructor.
 */
using Assets.Brabedex.Scripts.UI.Sizing;

namespace Assets.Brabedex.Scripts.TextWorkspaceItem.Commands {
	public class TextItemTransform : ItemTransform {
		public TextItemTransform(TextItem item) : base(item) { }
	}
}
