using Assets.Brabedex.Scripts.WorkspaceItems;

namespace Assets.Brabedex.Scripts.Serialization
{
	public interface ISerializationConfig
	{
		/// <summary>
		/// Whether the values are taken from GetPropertyValue rather than from the items.
		/// </summary>
		bool IsGetPropertyValue { get; }

		/// <summary>
		/// Called once per item after its data is made.
		/// </summary>
		void OnSerialize(ISerializable item, ISerializedItemData data);

		object GetPropertyValue(ItemBase item, string property);
	}
}
