using System;
using Assets.Brabedex.Scripts.UI;
using Assets.Externals.Telriren.UnityUtils.Symbols;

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
		/// Builds the symbol with one empty artboard; runs once.
		/// </summary>
		public void Initialize(Workspace workspace)
		{
			if (_symbol != null)
			{
				return;
			}
			_symbol = new Symbol(workspace, this);
			_symbol.Root.AddChild(_symbol.CreateArtboard(), false);
		}
	}
}
