using System.Linq;
using Assets.Brabedex.Scripts.Serialization.Symbols;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Externals.Telriren.UnityUtils.Symbols.WorkspaceItem;

namespace Assets.Brabedex.Scripts.CopyPaste.TransferObjects
{
	/// <summary>
	/// A pasted symbol whose name the document has for another symbol; the new one is built when
	/// it is added.
	/// </summary>
	public class ConflictingSymbol
	{
		public ConflictingSymbol(SymbolData current, SymbolData @new)
		{
			CurrentSymbol = current;
			NewSymbol = @new;
		}

		public SymbolData CurrentSymbol { get; }
		public SymbolData NewSymbol { get; }

		private Workspace Workspace => (Workspace) CurrentSymbol.GetSymbol().Root.Workspace;

		/// <summary>
		/// Gives the new symbol the first free name "Name 2", "Name 3"... and returns it.
		/// </summary>
		public string RenameNewSymbol(Workspace workspace)
		{
			NewSymbol.Name = ItemNames.NumberedName(CurrentSymbol.Name, workspace.Symbols.Contains);
			return NewSymbol.Name;
		}

		/// <summary>
		/// The new symbol takes the current one's place in the document and its instances.
		/// </summary>
		public void ReplaceCurrentSymbol()
		{
			Swap(CurrentSymbol, NewSymbol);
		}

		public void RestoreCurrentSymbol()
		{
			Swap(NewSymbol, CurrentSymbol);
		}

		private void Swap(SymbolData from, SymbolData to)
		{
			var symbols = Workspace.Symbols;
			var instances = symbols.Symbols.Where(s => s.IsInitialized).SelectMany(s => s.GetSymbol().Root)
				.OfType<SymbolItem>().Where(i => i.SymbolData == from).ToList();
			symbols.RemoveSymbol(from);
			symbols.AddSymbol(to, out var symbol);
			foreach (var instance in instances)
			{
				instance.SymbolData = to;
				instance.ForceLoadArtboard(symbol.GetArtboard(instance.Artboard?.ItemName) ?? symbol.DefaultArtboard);
			}
		}
	}
}
