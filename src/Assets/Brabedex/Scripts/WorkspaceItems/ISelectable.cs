namespace Assets.Brabedex.Scripts.WorkspaceItems
{
	/// <summary>
	/// What a click on the workspace selects.
	/// </summary>
	public interface ISelectable
	{
	}

	/// <summary>
	/// A part of an item that hands a click over to what it selects.
	/// </summary>
	public interface ISelectableProvider
	{
		ISelectable Selectable { get; }
	}
}
