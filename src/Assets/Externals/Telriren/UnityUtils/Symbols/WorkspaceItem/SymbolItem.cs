using Assets.Brabedex.Scripts.Hierarchy;
using Assets.Brabedex.Scripts.Serialization.Symbols;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Telriren.UnityUtils.Architecture;
using Assets.Brabedex.Scripts.Serialization;

namespace Assets.Externals.Telriren.UnityUtils.Symbols.WorkspaceItem
{
	/// <summary>
	/// An instance of a symbol placed in an artboard, showing one of the symbol's artboards.
	/// </summary>
	[ResourcesPath("Prefabs/WorkspaceItems/SymbolItem", false)]
	public class SymbolItem : Item
	{
		public SymbolData SymbolData { get; set; }
		public Artboard Artboard { get; private set; }

		public static SymbolItem Instantiate(Workspace workspace, SymbolData symbolData)
		{
			var item = Create<SymbolItem>(workspace, null);
			item.SymbolData = symbolData;
			item.ItemName = symbolData.Name;
			return item;
		}

		public override ItemType ItemType => ItemType.Symbol;

		protected override ISerializedItemData DoSerialize(ISerializationConfig config = null)
		{
			return new SymbolItemData(this, config);
		}

		public override bool CanBeParent(ItemBase item)
		{
			return false;
		}

		/// <summary>
		/// Shows the given artboard of the symbol, taking its size.
		/// </summary>
		public void ForceLoadArtboard(Artboard artboard)
		{
			Artboard = artboard;
			Resize(artboard.Size);
		}
	}
}
