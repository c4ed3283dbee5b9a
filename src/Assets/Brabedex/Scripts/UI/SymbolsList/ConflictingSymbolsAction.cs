namespace Assets.Brabedex.Scripts.UI.SymbolsList
{
	/// <summary>
	/// What a paste does with a symbol whose name the document already has.
	/// </summary>
	public enum ConflictingSymbolsAction
	{
		Replace,
		Rename
	}
}
