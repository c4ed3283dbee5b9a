namespace Assets.Telriren.UnityUtils.Geometry
{
	/// <summary>
	/// A vector component; the value is the component's index.
	/// </summary>
	public enum Axis
	{
		X,
		Y
	}
}
