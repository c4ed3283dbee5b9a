/*
 * Takes the current symbol and the trail at construction, so undo restores the state from when the
 * command was built.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Brabedex.Scripts.Serialization.Symbols;
using Assets.Brabedex.Scripts.UI;
using Brabedex.Scripts.Commands;

namespace Brabedex.Scripts.WorkspaceParts
{
	/// <summary>
	/// Makes a symbol the current one; undo goes back to the symbol and trail before.
	/// </summary>
	public class EditSymbolCommand : Command
	{
		private readonly SymbolData _symbol;
		private readonly SymbolData _oldSymbol;
		private readonly List<SymbolData> _oldPath;

		public EditSymbolCommand(Workspace workspace, SymbolData symbol) : base(workspace)
		{
			_symbol = symbol;
			_oldSymbol = workspace.Current.Data;
			// ToList takes a copy of the trail, so later Open calls do not change what undo
			// restores.
			_oldPath = workspace.SymbolsController.Path.Symbols.ToList();
		}

		protected override void DoExecute()
		{
			Workspace.SetCurrent(_symbol);
			Workspace.SymbolsController.Path.Open(_symbol);
		}

		protected override void DoUndo()
		{
			Workspace.SetCurrent(_oldSymbol);
			Workspace.SymbolsController.Path.Set(_oldPath);
		}
	}
}
