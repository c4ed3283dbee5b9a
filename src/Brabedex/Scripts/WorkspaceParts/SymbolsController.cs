/*
 * Passes symbol edits and deletions to the workspace as commands instead of changing the symbols
 * itself; the symbol path is only held here and handed out to callers.
 */
using System.Collections.Generic;
using Assets.Brabedex.Scripts.Serialization.Symbols;
using Assets.Brabedex.Scripts.UI;

namespace Brabedex.Scripts.WorkspaceParts
{
	/// <summary>
	/// Opens symbols for editing and deletes them, through undoable commands.
	/// </summary>
	public class SymbolsController
	{
		private readonly Workspace _workspace;

		public SymbolsController(Workspace workspace, SymbolPath path)
		{
			_workspace = workspace;
			Path = path;
		}

		public SymbolPath Path { get; }

		public void RunEditSymbolCommand(SymbolData symbol)
		{
			// Asking for the symbol that is already being edited runs no command.
			if (_workspace.Current.Data != symbol)
			{
				_workspace.ExecuteCommand(new EditSymbolCommand(_workspace, symbol));
			}
		}

		public void DeleteSymbols(List<SymbolData> symbols)
		{
			// The command is built first because only it decides, through IsEmpty, whether the
			// list leaves anything to delete.
			var command = new DeleteSymbolsCommand(_workspace, symbols);
			if (!command.IsEmpty)
			{
				_workspace.ExecuteCommand(command);
			}
		}
	}
}
