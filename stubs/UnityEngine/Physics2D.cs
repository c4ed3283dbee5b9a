// Stand-in for Unity's 2D physics: components keep state; Physics2D.GetRayIntersectionAll hits enabled box colliders.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
	}

	public class Collider2D : Behaviour
	{
		internal virtual bool Contains(Vector2 localPoint) => false;
	}

	/// <summary>An axis-aligned box of size around offset in its own transform's space, in the plane z = 0.</summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
		public Vector2 offset { get; set; }

		internal override bool Contains(Vector2 localPoint)
		{
			var d = localPoint - offset;
			return System.Math.Abs(d.x) <= size.x / 2 && System.Math.Abs(d.y) <= size.y / 2;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; set; }
		public Vector2 point { get; set; }
		public Vector2 normal { get; set; }
		public float distance { get; set; }
	}

	public static class Physics2D
	{
		/// <summary>The colliders on layers in layerMask that the ray crosses within distance, nearest first.</summary>
		public static RaycastHit2D[] GetRayIntersectionAll(Ray ray, float distance = float.PositiveInfinity, int layerMask = -1)
		{
			var hits = new List<RaycastHit2D>();
			if (ray.direction.z == 0)
				return hits.ToArray();
			foreach (var collider in Object.FindObjectsOfType<Collider2D>())
			{
				if (!collider.isActiveAndEnabled || (layerMask & (1 << collider.gameObject.layer)) == 0)
					continue;
				var t = (collider.transform.position.z - ray.origin.z) / ray.direction.z;
				var point = ray.GetPoint(t);
				if (t >= 0 && t <= distance && collider.Contains(collider.transform.InverseTransformPoint(point)))
					hits.Add(new RaycastHit2D { collider = collider, point = point, normal = -ray.direction, distance = t });
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}
	}
}
