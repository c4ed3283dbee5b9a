using System.Collections.Generic;
using System.Linq;
using Assets.Brabedex.Scripts.Serialization.Symbols;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;
using UnityEngine;

namespace Assets.Externals.Telriren.UnityUtils.Symbols
{
	/// <summary>
	/// A live symbol: its artboards under Root, shown while it is the workspace's current symbol.
	/// </summary>
	public class Symbol
	{
		public const string ArtboardName = "Artboard";

		private readonly Workspace _workspace;

		public SymbolData Data { get; }
		public ArtboardsRoot Root { get; }
		public SymbolProperties Properties => Data.Properties;

		public Symbol(Workspace workspace, SymbolData data)
		{
			_workspace = workspace;
			Data = data;
			Root = ItemBase.Create<ArtboardsRoot>(workspace, workspace.ScrollableContainer.Content);
			Root.ItemName = data.Name;
			Root.IsVisible = false;
		}

		public int ArtboardsCount => Root.ChildrenCount;

		public IEnumerable<Artboard> Artboards => Root.Children.Cast<Artboard>();

		public Artboard GetArtboard(int index)
		{
			return (Artboard) Root.GetChild(index);
		}

		public Artboard GetArtboard(string name)
		{
			return Artboards.FirstOrDefault(a => a.ItemName == name);
		}

		/// <summary>
		/// The home artboard, else the first; null when there is none.
		/// </summary>
		public Artboard DefaultArtboard => Artboards.FirstOrDefault(a => a.IsHome) ?? Artboards.FirstOrDefault();

		public Vector2 ChildrenOffset
		{
			get { return Properties.ArtboardChildrenOffset; }
			set
			{
				Properties.ArtboardChildrenOffset = value;
				foreach (var artboard in Artboards)
				{
					artboard.ChildrenOffset = value;
				}
			}
		}

		/// <summary>
		/// A new artboard of the symbol's size, not yet in the symbol.
		/// </summary>
		public Artboard CreateArtboard()
		{
			var artboard = ItemBase.Create<Artboard>(_workspace, null);
			artboard.Size = Properties.ArtboardSize;
			artboard.ChildrenOffset = Properties.ArtboardChildrenOffset;
			artboard.ItemName = new ItemNames(Root).EnsureUniqueName(ArtboardName);
			return artboard;
		}
	}
}
