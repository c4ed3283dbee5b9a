/*
 * Adds the symbols of an ItemsCopy to the workspace during a paste and takes them out again on
 * undo, handling names that already exist according to the chosen action. Copied symbols not
 * involved in a conflict are added only if their name is free, and they are tracked so that undo
 * removes just those. Under Replace, conflicting symbols replace the current symbol. Otherwise
 * they are added, after a first-run-only rename under Rename that also rewrites symbol references
 * in the copied data.
 */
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
			
			// A symbol counts as non-conflicting when it is not the NewSymbol of any conflict;
			// this is computed once here.
			_nonConflictingSymbols = data.Symbols.Values
				.Where(s => !_conflicts.Contains(c => c.NewSymbol == s)).ToList();
		}

		/// <summary>
		/// Each pasted symbol is built when it is added, under its pasted name and after the pasted
		/// symbols that its artboards show, so that its instances find them.
		/// </summary>
		public void Execute(bool wasUndone)
		{
			if (_action == ConflictingSymbolsAction.Rename && !wasUndone)
			{
				RenameSymbols();
			}
			// Cleared on each run so that undo removes only the symbols this run added.
			_addedNonConflictingSymbols.Clear();
			foreach (var symbol in GetNestedFirst())
			{
				if (_nonConflictingSymbols.Contains(symbol))
				{
					AddNonConflictingSymbol(symbol);
				}
				else if (_action == ConflictingSymbolsAction.Replace)
				{
					_conflicts.Find(c => c.NewSymbol == symbol).ReplaceCurrentSymbol();
				}
				else
				{
					_workspace.Symbols.AddSymbol(symbol, out _);
				}
			}
		}

		/// <summary>
		/// Depth-first order with referenced symbols placed before the symbols that use them; for
		/// example, if Card's artboards hold an instance of Button, the order is Button, Card.
		/// References to symbols not in the copy give null and are skipped, and the visited set
		/// drops repeats and stops cycles.
		/// </summary>
		private List<SymbolData> GetNestedFirst()
		{
			var visited = new HashSet<SymbolData>();
			var order = new List<SymbolData>();
			void Visit(SymbolData symbol)
			{
				if (symbol == null || !visited.Add(symbol))
				{
					return;
				}
				foreach (var item in symbol.Artboards.OfType<SymbolItemData>())
				{
					Visit(_data.Symbols.Values.FirstOrDefault(s => s.Name == item.SymbolName));
				}
				order.Add(symbol);
			}
			foreach (var symbol in _data.Symbols.Values)
			{
				Visit(symbol);
			}
			return order;
		}

		private void RenameSymbols()
		{
			var map = new Dictionary<string, string>();
			foreach (var conflictingSymbol in _conflicts)
			{
				var newName = conflictingSymbol.RenameNewSymbol(_workspace);
				// Keyed by the existing symbol's name, which the copied references share, so those
				// references can be redirected to the new name.
				map.Add(conflictingSymbol.CurrentSymbol.Name, newName);
			}

			UpdateSymbolItems(map);
		}

		private void UpdateSymbolItems(Dictionary<string, string> namesMap)
		{
			// Every copied item must be an ItemBaseData, because this cast throws otherwise.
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
					// Names missing from the map give null and are left unchanged.
					var newName = namesMap.TryGetValue(symbolItem.SymbolName);
					if (newName != null)
					{
						symbolItem.SymbolName = newName;
					}
				}
			}
		}

		private void AddNonConflictingSymbol(SymbolData symbol)
		{
			if (!_workspace.Symbols.Contains(symbol.Name))
			{
				_workspace.Symbols.AddSymbol(symbol, out _);
				_addedNonConflictingSymbols.Add(symbol);
			}
		}

		public void Undo()
		{
			RemoveNonConflictingSymbols();

			// Under Replace the displaced symbols come back; under Rename the renamed copies are
			// removed.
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
