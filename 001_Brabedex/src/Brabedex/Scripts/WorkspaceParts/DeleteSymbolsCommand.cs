using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Brabedex.Scripts.Serialization.Symbols;
using Assets.Brabedex.Scripts.UI;
using Brabedex.Scripts.Commands;

namespace Brabedex.Scripts.WorkspaceParts
{
	/// <summary>
	/// Takes symbols out of the document; the current symbol and symbols in use stay.
	/// </summary>
	public class DeleteSymbolsCommand : Command
	{
		private readonly List<SymbolData> _symbols;

		public DeleteSymbolsCommand(Workspace workspace, List<SymbolData> symbols) : base(workspace)
		{
			var symbolsLeft = workspace.Symbols.Symbols.Except(symbols).ToList();
			if (symbols.Any(s => s == workspace.Current.Data || symbolsLeft.Any(l => workspace.Symbols.Relations.IsParentOf(l, s))))
			{
				throw new InvalidOperationException("The current symbol and symbols in use cannot be deleted");
			}
			_symbols = symbols.ToList();
		}

		protected override void DoExecute()
		{
			_symbols.ForEach(Workspace.Symbols.RemoveSymbol);
		}

		protected override void DoUndo()
		{
			_symbols.ForEach(s => Workspace.Symbols.AddSymbol(s, out _));
		}
	}
}
