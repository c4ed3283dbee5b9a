using System;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Externals.Telriren.UnityUtils.Symbols;
using Assets.Externals.Telriren.UnityUtils.Symbols.WorkspaceItem;
using Brabedex.Scripts.Serialization;
using Brabedex.Scripts.Serialization.Items;
using Assets.Brabedex.Scripts.Serialization.Json;

namespace Assets.Brabedex.Scripts.Serialization.Symbols
{
	/// <summary>
	/// A symbol instance: the symbol by name and the artboard of it that it shows.
	/// </summary>
	[JsonTypeName("SymbolItem")]
	public class SymbolItemData : ItemBaseData
	{
		public string SymbolName { get; set; }
		public ArtboardReference Artboard;

		public SymbolItemData()
		{
		}

		public SymbolItemData(SymbolItem item, ISerializationConfig config) : base(item, config)
		{
			SymbolName = item.SymbolData.Name;
			Artboard = new ArtboardReference(item.Artboard);
		}

		public override bool ItemMatches(Symbol symbol, ItemBase item)
		{
			return item is SymbolItem symbolItem && symbolItem.SymbolData.Name == SymbolName;
		}

		/// <summary>
		/// The symbol must be in the workspace already.
		/// </summary>
		protected override ItemBase CreateItem(Symbol current, ItemBase parent)
		{
			var workspace = (Workspace) parent.Workspace;
			var symbol = workspace.Symbols.FindByName(SymbolName)
				?? throw new InvalidOperationException("No symbol named " + SymbolName);
			return SymbolItem.Instantiate(workspace, symbol);
		}

		/// <summary>
		/// Shows the stored artboard (the symbol's default one when it is gone) before the stored
		/// size is applied.
		/// </summary>
		public override void RestoreProperties(ItemBase item, DeserializationConfig config)
		{
			var symbolItem = (SymbolItem) item;
			var artboard = Artboard.Restore(symbolItem).Artboard ?? symbolItem.SymbolData.GetSymbol().DefaultArtboard;
			if (artboard != null)
			{
				symbolItem.ForceLoadArtboard(artboard);
			}
			base.RestoreProperties(item, config);
		}
	}
}
