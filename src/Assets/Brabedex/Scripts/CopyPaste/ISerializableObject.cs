namespace Assets.Brabedex.Scripts.CopyPaste
{
	/// <summary>
	/// An object written as null while it is empty.
	/// </summary>
	public interface ISerializableObject
	{
		bool IsEmpty { get; }
	}
}
