using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Externals.Telriren.UnityUtils.Symbols;
using Brabedex.Scripts.Serialization;

namespace Assets.Brabedex.Scripts.Serialization
{
	/// <summary>
	/// An item's data, from which the item is made again.
	/// </summary>
	public interface ISerializedItemData
	{
		/// <summary>
		/// Makes the item (or reuses one the config offers) with its children, and puts it at
		/// insertIndex among parent's children.
		/// </summary>
		ISerializable Paste(Symbol current, ItemBase parent, int insertIndex, DeserializationConfig config);

		void RestoreProperties(ItemBase item, DeserializationConfig config);

		/// <summary>
		/// Restores what refers to other items; runs once every pasted item exists.
		/// </summary>
		void RestoreItemsDependent(Symbol current, ItemBase item, DeserializationConfig config);
	}
}
