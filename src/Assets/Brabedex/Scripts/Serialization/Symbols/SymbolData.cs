using System;
using Assets.Brabedex.Scripts.Serialization.Items;
using Assets.Brabedex.Scripts.UI;
using Assets.Externals.Telriren.UnityUtils.Symbols;
using Brabedex.Scripts.Serialization;

namespace Assets.Brabedex.Scripts.Serialization.Symbols
{
	/// <summary>
	/// A symbol as kept in the document; Initialize builds its live Symbol in a workspace.
	/// </summary>
	[Serializable]
	public class SymbolData
	{
		public string Name;
		public int Version;
		public SymbolProperties Properties = new SymbolProperties();
		public ArtboardsRootData Artboards { get; set; }

		[NonSerialized] private Symbol _symbol;

		public bool IsInitialized => _symbol != null;

		public Symbol GetSymbol()
		{
			if (_symbol == null)
			{
				throw new InvalidOperationException("Symbol " + Name + " is not initialized");
			}
			return _symbol;
		}

		/// <summary>
		/// Builds the symbol from its artboards' data, or with one empty artboard when it has none;
		/// runs once. The symbols its artboards show must be in the workspace already.
		/// </summary>
		public void Initialize(Workspace workspace)
		{
			if (_symbol != null)
			{
				return;
			}
			_symbol = new Symbol(workspace, this);
			if (Artboards == null)
			{
				_symbol.Root.AddChild(_symbol.CreateArtboard(), false);
				return;
			}
			var config = new DeserializationConfig();
			Artboards.PasteChildren(_symbol, _symbol.Root, config);
			Artboards.RestoreItemsDependent(_symbol, _symbol.Root, config);
		}
	}
}
