using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Brabedex.Scripts.Serialization.Symbols;
using Assets.Brabedex.Scripts.UI;
using Assets.Externals.Telriren.UnityUtils.Symbols;
using Assets.Externals.Telriren.UnityUtils.Symbols.WorkspaceItem;
using Assets.Telriren.UnityTools.UnityExtensions;

namespace Brabedex.Scripts.WorkspaceParts
{
	/// <summary>
	/// The symbols of the document, by unique name.
	/// </summary>
	public class SymbolsCollection
	{
		private readonly Workspace _workspace;
		private readonly List<SymbolData> _symbols = new List<SymbolData>();

		public event Action ChangedEvent;

		public SymbolsCollection(Workspace workspace)
		{
			_workspace = workspace;
			Relations = new SymbolRelations();
		}

		public IEnumerable<SymbolData> Symbols => _symbols;
		public SymbolRelations Relations { get; }

		public SymbolData FindByName(string name)
		{
			return _symbols.FirstOrDefault(s => s.Name == name);
		}

		public bool Contains(string name)
		{
			return FindByName(name) != null;
		}

		/// <summary>
		/// Adds the symbol (built in the workspace if it was not) under its unique name.
		/// </summary>
		public void AddSymbol(SymbolData data, out Symbol symbol)
		{
			if (Contains(data.Name))
			{
				throw new ArgumentException("A symbol named " + data.Name + " exists");
			}
			data.Initialize(_workspace);
			_symbols.Add(data);
			symbol = data.GetSymbol();
			ChangedEvent.Dispatch();
		}

		/// <summary>
		/// Takes the symbol out of the list; its artboards are kept for undo.
		/// </summary>
		public void RemoveSymbol(SymbolData data)
		{
			if (_symbols.Remove(data))
			{
				ChangedEvent.Dispatch();
			}
		}
	}

	public class SymbolRelations
	{
		/// <summary>
		/// Whether child is placed, directly or inside other symbols, in parent's artboards.
		/// </summary>
		public bool IsParentOf(SymbolData parent, SymbolData child)
		{
			return IsParentOf(parent, child, new HashSet<SymbolData>());
		}

		private static bool IsParentOf(SymbolData parent, SymbolData child, HashSet<SymbolData> seen)
		{
			if (!seen.Add(parent) || !parent.IsInitialized)
			{
				return false;
			}
			return parent.GetSymbol().Root.OfType<SymbolItem>()
				.Any(i => i.SymbolData == child || IsParentOf(i.SymbolData, child, seen));
		}
	}
}
