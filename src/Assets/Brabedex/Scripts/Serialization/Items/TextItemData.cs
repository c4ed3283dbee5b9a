/*
 * Stores a text item in documents. When pasted, it matches only text items and creates a new one
 * in the parent's workspace.
 */
using Assets.Brabedex.Scripts.TextWorkspaceItem;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Externals.Telriren.UnityUtils.Symbols;
using Assets.Brabedex.Scripts.Serialization.Json;

namespace Assets.Brabedex.Scripts.Serialization.Items
{
	[JsonTypeName("Text")]
	public class TextItemData : ItemBaseData
	{
		public TextItemData()
		{
		}

		public TextItemData(TextItem item, ISerializationConfig config) : base(item, config)
		{
		}

		public override bool ItemMatches(Symbol symbol, ItemBase item)
		{
			return item is TextItem;
		}

		protected override ItemBase CreateItem(Symbol current, ItemBase parent)
		{
			// Only the parent's Workspace is used.
			return TextItem.Instantiate(parent.Workspace, null);
		}
	}
}
