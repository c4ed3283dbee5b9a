namespace Assets.Externals.Telriren.UnityUtils.Testing
{
	public static class MouseSimulation
	{
		/// <summary>
		/// This constant is private and used nowhere in this class.
		/// </summary>
		const float ScaleFactor = 1.25f;
	}
}
