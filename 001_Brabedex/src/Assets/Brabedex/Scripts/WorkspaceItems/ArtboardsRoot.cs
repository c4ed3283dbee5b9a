using Assets.Brabedex.Scripts.Hierarchy;
using Assets.Brabedex.Scripts.UI;
using Assets.Telriren.UnityUtils.Architecture;

namespace Assets.Brabedex.Scripts.WorkspaceItems
{
	/// <summary>
	/// The top of a symbol's tree: its children are the symbol's artboards.
	/// </summary>
	[ResourcesPath("Prefabs/WorkspaceItems/ArtboardsRoot", false)]
	public class ArtboardsRoot : ItemBase
	{
		public override ItemType ItemType => ItemType.ArtboardsRoot;

		public override bool CanBeParent(ItemBase item)
		{
			return item is Artboard;
		}
	}
}
