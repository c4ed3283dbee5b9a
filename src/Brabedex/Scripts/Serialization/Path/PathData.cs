/*
 * Records a navigation path as symbol and artboard names plus scroll positions, together with the
 * workspace's selected artboard name. Deserialize rebuilds one PathItem by looking up the symbol
 * by name and then its artboard by name. It falls back to the symbol's default artboard when no
 * name was saved or the name no longer matches.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Brabedex.Scripts.EditPath;
using Assets.Brabedex.Scripts.Serialization.Json;
using Assets.Brabedex.Scripts.UI;

namespace Brabedex.Scripts.Serialization.Path
{
	[JsonTypeName("Path")]
	public class PathData
	{
		public string SelectedArtboard; 
		public List<PathItemData> Items = new List<PathItemData>();

		public PathData(Workspace workspace, List<PathItem> path)
		{
			this.Items = path.Select(i => i.Serialize()).ToList();
			this.SelectedArtboard = workspace.SelectedArtboard.ItemName;
		}

		public PathData()
		{
		}
	}
	
	[JsonTypeName("PathItem")]
	public class PathItemData
	{
		public string Symbol;
		public string Artboard;
		public string Item;

		public WorkspaceParts.ScrollPosition ScrollPosition;

		public PathItemData()
		{
		}

		public PathItemData(PathItem item)
		{
			Symbol = item.Symbol.Name;
			Artboard = item.SelectedArtboard?.ItemName;
			ScrollPosition = item.ScrollPosition;
		}

		public PathItem Deserialize(Workspace workspace)
		{
			var symbol = workspace.Symbols.FindByName(Symbol).GetSymbol();
			Artboard artboard = null;
			if (Artboard != null)
			{
				artboard = symbol.GetArtboard(Artboard);
			}

			if (artboard == null)
			{
				artboard = symbol.DefaultArtboard;
			}

			return new PathItem(workspace, symbol.Data, artboard, ScrollPosition);
		}
	}
	
}
