namespace Assets.Brabedex.Scripts.Properties
{
	/// <summary>
	/// The property editors the properties panel shows for an item.
	/// </summary>
	public enum EditorType
	{
		Item,
		Text
	}
}
