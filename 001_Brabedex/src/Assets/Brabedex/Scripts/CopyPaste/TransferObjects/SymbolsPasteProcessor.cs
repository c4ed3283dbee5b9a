using System.Collections.Generic;
using System.Linq;
using Assets.Brabedex.Scripts.Serialization.Symbols;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.UI.SymbolsList;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Externals.Telriren.UnityUtils.Dialogs;
using Assets.Externals.Telriren.UnityUtils.Symbols.WorkspaceItem;
using Assets.Telriren.UnityUtils.Extensions;

namespace Assets.Brabedex.Scripts.CopyPaste.TransferObjects
{
	/// <summary>
	/// Adds the pasted symbols to the workspace and handles name clashes by replacing or renaming,
	/// as the user chose; every step can be undone.
	/// </summary>
	public class SymbolsPasteProcessor
	{
		private readonly Workspace _workspace;
		private readonly ConflictingSymbolsAction _action;
		private readonly List<ConflictingSymbol> _conflicts;
		private readonly ItemsCopy _data;
		private readonly List<SymbolData> _nonConflictingSymbols;
		private readonly List<SymbolData> _addedNonConflictingSymbols = new List<SymbolData>();

		public SymbolsPasteProcessor(Workspace workspace, ConflictingSymbolsAction action,
			List<ConflictingSymbol> conflicts, ItemsCopy data)
		{
			_workspace = workspace;
			_action = action;
			_conflicts = conflicts;
			_data = data;
			foreach (var symbolData in _data.Symbols.Values)
			{
				symbolData.Initialize(workspace);
			}
			
			// Symbols are split once into conflicting and non-conflicting ones. The conflicts list
			// must hold the same symbol instances as data.Symbols.
			_nonConflictingSymbols = data.Symbols.Values
				.Where(s => !_conflicts.Contains(c => c.NewSymbol == s)).ToList();
		}

		public void Execute(bool wasUndone)
		{
			AddNonConflictingSymbols();
			switch (_action)
			{
				case ConflictingSymbolsAction.Replace:
					ReplaceSymbols();
					break;
				case ConflictingSymbolsAction.Rename:
					RenameSymbols(wasUndone);
					break;
			}
		}

		private void RenameSymbols(bool wasUndone)
		{
			// New names are chosen and references updated only once; on redo the renamed symbols
			// are simply added again.
			if (!wasUndone)
			{
				// Maps each current name to its new name, so that pasted symbol items and nested
				// symbol artboards point at the renamed symbol.
				var map = new Dictionary<string, string>();
				foreach (var conflictingSymbol in _conflicts)
				{
					var newName = conflictingSymbol.RenameNewSymbol(_workspace);
					// Add throws if two conflicts share a current name.
					map.Add(conflictingSymbol.CurrentSymbol.Name, newName);
				}

				UpdateSymbolItems(map);
			}

			//add renamed symbols
			foreach (var conflictingSymbol in _conflicts)
			{
				_workspace.Symbols.AddSymbol(conflictingSymbol.NewSymbol, out _);
			}
		}

		private void UpdateSymbolItems(Dictionary<string, string> namesMap)
		{
			foreach (ItemBaseData item in _data.Items)
			{
				UpdateSymbolItems(namesMap, item);
			}

			foreach (var symbol in _data.Symbols.Values)
			{
				UpdateSymbolItems(namesMap, symbol.Artboards);
			}
		}

		private static void UpdateSymbolItems(Dictionary<string, string> namesMap, ItemBaseData item)
		{
			foreach (var itemData in item)
			{
				if (itemData is SymbolItemData symbolItem)
				{
					var newName = namesMap.TryGetValue(symbolItem.SymbolName);
					// Symbol items whose name is not in the map are left as they are.
					if (newName != null)
					{
						symbolItem.SymbolName = newName;
					}
				}
			}
		}

		private void AddNonConflictingSymbols()
		{
			// Only symbols added by this run are recorded, so undo never removes a symbol that
			// existed before.
			_addedNonConflictingSymbols.Clear();
			foreach (var symbol in _nonConflictingSymbols)
			{
				// A symbol that already exists by name is skipped and not tracked.
				if (!_workspace.Symbols.Contains(symbol.Name))
				{
					_workspace.Symbols.AddSymbol(symbol, out _);
					_addedNonConflictingSymbols.Add(symbol);
				}
			}
		}

		private void ReplaceSymbols()
		{
			foreach (var conflictingSymbol in _conflicts)
			{
				conflictingSymbol.ReplaceCurrentSymbol();
			}
		}

		public void Undo()
		{
			// Undo reverses Execute: first the added symbols are removed, then the chosen conflict
			// action is undone.
			RemoveNonConflictingSymbols();

			switch (_action)
			{
				case ConflictingSymbolsAction.Replace:
					RestoreSymbols();
					break;
				case ConflictingSymbolsAction.Rename:
					RemoveConflictingSymbols();
					break;
			}
		}

		private void RemoveConflictingSymbols()
		{
			foreach (var conflictingSymbol in _conflicts)
			{
				_workspace.Symbols.RemoveSymbol(conflictingSymbol.NewSymbol);
			}
		}

		private void RestoreSymbols()
		{
			foreach (var conflictingSymbol in _conflicts)
			{
				conflictingSymbol.RestoreCurrentSymbol();
			}
		}

		private void RemoveNonConflictingSymbols()
		{
			foreach (var symbol in _addedNonConflictingSymbols)
			{
				_workspace.Symbols.RemoveSymbol(symbol);
			}
		}
	}
}
