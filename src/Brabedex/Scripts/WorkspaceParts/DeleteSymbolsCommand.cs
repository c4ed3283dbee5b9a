/*
 * Works out in the constructor which of the given symbols can go; execute removes them and undo
 * adds them back.
 */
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
			// The symbols that stay are all those not asked for plus the current one, so the
			// current symbol is kept even when asked for.
			var symbolsLeft = workspace.Symbols.Symbols.Except(symbols).Append(workspace.Current.Data).ToList();
			// A symbol is also kept when any staying symbol IsParentOf it.
			_symbols = symbols.Where(s => !symbolsLeft.Contains(s) && !symbolsLeft.Any(l => workspace.Symbols.Relations.IsParentOf(l, s))).ToList();
		}

		public bool IsEmpty => _symbols.Count == 0;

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
