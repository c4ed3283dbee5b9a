/*
 * Static helpers for Unity vectors and rects: reading and writing one axis, stepping towards a
 * target by a capped distance, per-part arithmetic, tolerant comparison, rotation and rect
 * corners. The axis overload of StepTo reads one part with Get, moves it with the private scalar
 * StepTo, and writes it back with Set. Vector2, Vector3 and Rect are structs, so every method
 * works on a copy and returns a new value.
 */
using System;
using Assets.Telriren.UnityUtils.Geometry;
using UnityEngine;

namespace Assets.Telriren.UnityUtils.UnityExtensions
{
	public static class VectorExtensions
	{
		/// <summary>
		/// Used by FuzzyEquals and FuzzyEqualsZero on each part separately, not on the vector's
		/// length.
		/// </summary>
		private const float DefaultEpsilon = 0.00001f;

		public static float Get(this Vector2 vector, Axis axis)
		{
			// Any axis other than X reads y.
			return axis == Axis.X ? vector.x : vector.y;
		}

		/// <summary>
		/// A copy with the part on the axis replaced.
		/// </summary>
		public static Vector2 Set(this Vector2 vector, float value, Axis axis)
		{
			if (axis == Axis.X)
			{
				vector.x = value;
			}
			else
			{
				vector.y = value;
			}

			return vector;
		}

		/// <summary>
		/// Moves towards the target by at most maxDistance.
		/// </summary>
		public static Vector2 StepTo(this Vector2 vector, Vector2 target, float maxDistance)
		{
			var delta = target - vector;
			var distance = delta.magnitude;
			// The division runs only when the target is farther than maxDistance, so a zero
			// distance with a non-negative maxDistance never divides. Example: from (0,0) to (3,4)
			// with maxDistance 2, distance is 5 and the result is (1.2, 1.6).
			return distance <= maxDistance ? target : vector + delta * (maxDistance / distance);
		}

		/// <summary>
		/// Moves the part on the axis towards the target by at most maxDistance.
		/// </summary>
		public static Vector2 StepTo(this Vector2 vector, float target, Axis axis, float maxDistance)
		{
			// Only the chosen part moves: (5,2) towards 0 on X with maxDistance 3 gives (2,2).
			return vector.Set(StepTo(vector.Get(axis), target, maxDistance), axis);
		}

		public static Vector2 StepToZero(this Vector2 vector, float maxDistance)
		{
			return vector.StepTo(Vector2.zero, maxDistance);
		}

		/// <summary>
		/// Moves each part towards zero by at most the same part of maxDistance.
		/// </summary>
		public static Vector2 StepToZero(this Vector2 vector, Vector2 maxDistance)
		{
			// Each part is capped on its own, so (3,-1) with maxDistance (1,1) gives (2,0).
			return new Vector2(StepTo(vector.x, 0, maxDistance.x), StepTo(vector.y, 0, maxDistance.y));
		}

		private static float StepTo(float value, float target, float maxDistance)
		{
			if (Math.Abs(target - value) <= maxDistance)
			{
				return target;
			}

			// Example: value 1, target 5, maxDistance 2 gives 3.
			return value + Math.Sign(target - value) * maxDistance;
		}

		public static Vector2 Abs(this Vector2 vector)
		{
			return new Vector2(Math.Abs(vector.x), Math.Abs(vector.y));
		}

		public static bool FuzzyEqualsZero(this Vector2 vector, float epsilon = DefaultEpsilon)
		{
			return Math.Abs(vector.x) <= epsilon && Math.Abs(vector.y) <= epsilon;
		}

		public static bool FuzzyEquals(this Vector2 vector, Vector2 other, float epsilon = DefaultEpsilon)
		{
			// Compares part by part, so (1,1) and (1.000005,1) count as equal under the default
			// tolerance.
			return (vector - other).FuzzyEqualsZero(epsilon);
		}

		public static Vector2 Divide(this Vector2 vector, Vector2 divider)
		{
			return new Vector2(vector.x / divider.x, vector.y / divider.y);
		}

		public static Vector2 Multiply(this Vector2 vector, Vector2 multiplier)
		{
			return new Vector2(vector.x * multiplier.x, vector.y * multiplier.y);
		}

		public static Vector2 Min(this Vector2 vector, Vector2 other)
		{
			return new Vector2(Math.Min(vector.x, other.x), Math.Min(vector.y, other.y));
		}

		public static float MinXY(this Vector2 vector)
		{
			return Math.Min(vector.x, vector.y);
		}

		/// <summary>
		/// The sign of each part: -1, 0 or 1.
		/// </summary>
		public static Vector2 Signs(this Vector2 vector)
		{
			return new Vector2(Math.Sign(vector.x), Math.Sign(vector.y));
		}

		public static Vector2 Clamp(this Vector2 vector, Vector2 min, Vector2 max)
		{
			// Min is applied before Max, so when a part's min exceeds its max, min wins: with min
			// 5, max 3 and a part of 4 the result is 5.
			return new Vector2(Math.Max(min.x, Math.Min(max.x, vector.x)), Math.Max(min.y, Math.Min(max.y, vector.y)));
		}

		/// <summary>
		/// Rotates counterclockwise by the angle in radians.
		/// </summary>
		public static Vector2 Rotate(this Vector2 vector, float radians)
		{
			var cos = (float) Math.Cos(radians);
			var sin = (float) Math.Sin(radians);
			// A 2D rotation matrix: (1,0) rotated by π/2 gives (0,1), up to float rounding.
			return new Vector2(vector.x * cos - vector.y * sin, vector.x * sin + vector.y * cos);
		}

		/// <summary>
		/// Rounds each part up.
		/// </summary>
		public static Vector2 Ceiling(this Vector2 vector)
		{
			return new Vector2((float) Math.Ceiling(vector.x), (float) Math.Ceiling(vector.y));
		}

		public static Vector3 ToVector3(this Vector2 vector, float z)
		{
			return new Vector3(vector.x, vector.y, z);
		}

		/// <summary>
		/// Adds the given deltas to their parts.
		/// </summary>
		public static Vector3 Add(this Vector3 vector, float? x = null, float? y = null, float? z = null)
		{
			// A null delta adds zero, so that part is unchanged.
			return new Vector3(vector.x + (x ?? 0), vector.y + (y ?? 0), vector.z + (z ?? 0));
		}

		public static Vector2 LeftTop(this Rect rect)
		{
			// Treats yMax as the top, which holds where y grows upwards, as in RectTransform local
			// space.
			return new Vector2(rect.xMin, rect.yMax);
		}

		public static Vector2 LeftBottom(this Rect rect)
		{
			return new Vector2(rect.xMin, rect.yMin);
		}

		public static Vector2 RightTop(this Rect rect)
		{
			return new Vector2(rect.xMax, rect.yMax);
		}

		public static Vector2 RightBottom(this Rect rect)
		{
			return new Vector2(rect.xMax, rect.yMin);
		}
	}
}
