/*
 * Holds a symbol's artboards at the top of its tree, accepts only artboards as children, and saves
 * itself as ArtboardsRootData.
 */
using Assets.Brabedex.Scripts.Hierarchy;
using Assets.Brabedex.Scripts.UI;
using Assets.Telriren.UnityUtils.Architecture;
using Assets.Brabedex.Scripts.Serialization;
using Assets.Brabedex.Scripts.Serialization.Items;

namespace Assets.Brabedex.Scripts.WorkspaceItems
{
	/// <summary>
	/// The top of a symbol's tree: its children are the symbol's artboards.
	/// </summary>
	[ResourcesPath("Prefabs/WorkspaceItems/ArtboardsRoot", false)]
	public class ArtboardsRoot : ItemBase
	{
		public override ItemType ItemType => ItemType.ArtboardsRoot;

		protected override ISerializedItemData DoSerialize(ISerializationConfig config = null)
		{
			return new ArtboardsRootData(this, config);
		}

		public override bool CanBeParent(ItemBase item)
		{
			// This reverses ItemBase's default, which refuses artboards; AddChildBefore throws
			// InvalidOperationException for any other item.
			return item is Artboard;
		}
	}
}
