using Assets.Brabedex.Scripts.Serialization;
using Assets.Brabedex.Scripts.Serialization.Items;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;

namespace Assets.Brabedex.Scripts.CopyPaste
{
	/// <summary>
	/// Where one paste puts its items: artboards after the current symbol's artboards, other items
	/// on top of the selected artboard, in the order they come.
	/// </summary>
	public class InsertData
	{
		private readonly ItemBase _artboards;
		private readonly ItemBase _items;

		public InsertData(Workspace workspace)
		{
			_artboards = workspace.Current.Root;
			_items = workspace.SelectedArtboard;
		}

		public InsertPosition Get(ISerializedItemData item)
		{
			return new InsertPosition(item is ArtboardData ? _artboards : _items, null);
		}
	}
}
