namespace Assets.Telriren.UnityUtils.UnityExtensions
{
	/// <summary>
	/// How a size given to a RectTransform is read.
	/// </summary>
	public enum CoordinateSystem
	{
		/// <summary>
		/// The size of the rect itself, whatever its anchors and pivot.
		/// </summary>
		IgnoreAnchorsAndPivot
	}
}
