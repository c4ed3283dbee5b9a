/*
 * Pastes a snapshot of an item serialized at construction, keeping the source so the copy can be
 * paired back to it.
 */
using Brabedex.Scripts.Serialization;
using Assets.Brabedex.Scripts.WorkspaceItems;

namespace Assets.Brabedex.Scripts.CopyPaste.Commands
{
	public class DuplicateItemData : PasteItemData
	{
		public readonly ItemBase Source;

		public DuplicateItemData(ItemBase source, InsertPosition insertPosition, DeserializationConfig config)
			: base(source.Serialize(null), insertPosition, config)
		{
			Source = source;
		}
	}
}
