/*
 * Stores a symbol's artboards root in documents. When pasted, it matches only an ArtboardsRoot and
 * creates a new one in the parent's workspace.
 */
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Externals.Telriren.UnityUtils.Symbols;
using Assets.Brabedex.Scripts.Serialization.Json;

namespace Assets.Brabedex.Scripts.Serialization.Items
{
	/// <summary>
	/// A symbol's artboards (SymbolData.Artboards).
	/// </summary>
	[JsonTypeName("ArtboardsRoot")]
	public class ArtboardsRootData : ItemBaseData
	{
		public ArtboardsRootData()
		{
		}

		public ArtboardsRootData(ArtboardsRoot item, ISerializationConfig config) : base(item, config)
		{
		}

		public override bool ItemMatches(Symbol symbol, ItemBase item)
		{
			return item is ArtboardsRoot;
		}

		protected override ItemBase CreateItem(Symbol current, ItemBase parent)
		{
			// Only the parent's Workspace is used here, so the parent must not be null.
			return ItemBase.Create<ArtboardsRoot>(parent.Workspace, null);
		}
	}
}
