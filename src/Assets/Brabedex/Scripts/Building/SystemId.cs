namespace Assets.Brabedex.Scripts.Building
{
	/// <summary>
	/// The edition of the program.
	/// </summary>
	public enum SystemId
	{
		Standard
	}
}
