namespace Assets.Brabedex.Scripts.Serialization
{
	/// <summary>
	/// Something kept in documents (an item).
	/// </summary>
	public interface ISerializable
	{
	}
}
