namespace Assets.UnityTestTools.Telriren
{
	public enum TestState
	{
		/// <summary>Not run yet.</summary>
		None,
		Running,
		Success,
		Fail
	}
}
