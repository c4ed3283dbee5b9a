using UnityEngine;

namespace Assets.Telriren.UnityUtils.UI.FixedComponents
{
	public static class UnityBugs
	{
		/// <summary>
		/// Sets the object's position again, unchanged, so that Unity rebuilds its stencil mask.
		/// </summary>
		public static void FixGameObjectPosition(GameObject gameObject)
		{
			var transform = gameObject.transform;
			transform.localPosition = transform.localPosition;
		}
	}
}
