using Assets.Brabedex.Scripts.WorkspaceItems;

namespace Assets.Brabedex.Scripts.UI.Sizing
{
	/// <summary>
	/// Records an item's position, size and rotation before it is changed, so they can be restored.
	/// </summary>
	public class ItemTransform : ItemPropertiesHolderBase
	{
		public ItemTransform(ItemBase item) : base(item)
		{
			AddProperties(ItemProperty.X, ItemProperty.Y, ItemProperty.Width, ItemProperty.Height, ItemProperty.Rotation);
			SaveOldValues();
		}
	}
}
