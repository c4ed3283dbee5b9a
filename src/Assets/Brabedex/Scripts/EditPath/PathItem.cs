using Assets.Brabedex.Scripts.Serialization.Symbols;
using Assets.Brabedex.Scripts.UI;
using Brabedex.Scripts.Serialization.Path;
using Brabedex.Scripts.WorkspaceParts;

namespace Assets.Brabedex.Scripts.EditPath
{
	/// <summary>
	/// A step of the navigation path: a symbol, its selected artboard and where the view was.
	/// </summary>
	public class PathItem
	{
		public SymbolData Symbol { get; }
		public Artboard SelectedArtboard { get; }
		public ScrollPosition ScrollPosition { get; }

		public PathItem(Workspace workspace, SymbolData symbol, Artboard selectedArtboard, ScrollPosition scrollPosition)
		{
			Symbol = symbol;
			SelectedArtboard = selectedArtboard;
			ScrollPosition = scrollPosition;
		}

		public PathItemData Serialize()
		{
			return new PathItemData(this);
		}
	}
}
