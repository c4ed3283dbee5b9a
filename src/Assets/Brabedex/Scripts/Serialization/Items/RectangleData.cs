/*
 * Stores a rectangle in documents. When pasted, it matches only rectangles and creates a new one
 * in the parent's workspace.
 */
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Externals.Telriren.UnityUtils.Symbols;
using Assets.Brabedex.Scripts.Serialization.Json;

namespace Assets.Brabedex.Scripts.Serialization.Items
{
	[JsonTypeName("Rectangle")]
	public class RectangleData : ItemBaseData
	{
		public RectangleData()
		{
		}

		public RectangleData(Rectangle item, ISerializationConfig config) : base(item, config)
		{
		}

		public override bool ItemMatches(Symbol symbol, ItemBase item)
		{
			return item is Rectangle;
		}

		protected override ItemBase CreateItem(Symbol current, ItemBase parent)
		{
			// Only the parent's Workspace is used.
			return Rectangle.Instantiate(parent.Workspace, null);
		}
	}
}
