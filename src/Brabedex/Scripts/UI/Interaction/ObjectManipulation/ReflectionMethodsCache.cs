using UnityEngine;

namespace Brabedex.Scripts.UI.Interaction.ObjectManipulation
{
	/// <summary>
	/// The 2D physics ray query, bound by reflection so that raycasting works without the 2D
	/// physics module; getRayIntersectionAll is null when the module is missing.
	/// </summary>
	public class ReflectionMethodsCache
	{
		public delegate RaycastHit2D[] GetRayIntersectionAllCallback(Ray r, float f, int i);

		public static ReflectionMethodsCache Singleton { get; } = new ReflectionMethodsCache();

		public readonly GetRayIntersectionAllCallback getRayIntersectionAll;

		private ReflectionMethodsCache()
		{
			var method = typeof(Physics2D).GetMethod("GetRayIntersectionAll", new[] {typeof(Ray), typeof(float), typeof(int)});
			if (method != null)
			{
				getRayIntersectionAll = (GetRayIntersectionAllCallback) method.CreateDelegate(typeof(GetRayIntersectionAllCallback));
			}
		}
	}
}
