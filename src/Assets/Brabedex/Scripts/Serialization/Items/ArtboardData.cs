/*
 * Stores an artboard in documents. When pasted, it matches only artboards and creates new ones
 * through the current symbol.
 */
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Externals.Telriren.UnityUtils.Symbols;
using Assets.Brabedex.Scripts.Serialization.Json;

namespace Assets.Brabedex.Scripts.Serialization.Items
{
	[JsonTypeName("Artboard")]
	public class ArtboardData : ItemBaseData
	{
		public ArtboardData()
		{
		}

		public ArtboardData(Artboard item, ISerializationConfig config) : base(item, config)
		{
		}

		public override bool ItemMatches(Symbol symbol, ItemBase item)
		{
			return item is Artboard;
		}

		protected override ItemBase CreateItem(Symbol current, ItemBase parent)
		{
			// The parent is ignored, because the symbol creates the artboard.
			return current.CreateArtboard();
		}
	}
}
