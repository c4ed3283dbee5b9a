using System.Collections.Generic;
using Assets.Brabedex.Scripts.Serialization.Symbols;

namespace Assets.Brabedex.Scripts.Serialization
{
	/// <summary>
	/// A document: its symbols and the root symbol it opens on.
	/// </summary>
	public class WorkspaceData
	{
		public List<SymbolData> Symbols = new List<SymbolData>();
		public SymbolData Root { get; set; }
	}
}
