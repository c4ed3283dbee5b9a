using System;
using UnityEngine;

namespace Telriren.Utils
{
	public static class MathExtensions
	{
		private const float DefaultEpsilon = 0.00001f;

		public static float Abs(this float value)
		{
			return Math.Abs(value);
		}

		/// <summary>
		/// -1, 0 or 1; zero keeps sign 0.
		/// </summary>
		public static float Sign(this float value)
		{
			return Math.Sign(value);
		}

		/// <summary>
		/// Clamps the value to the range -max..max.
		/// </summary>
		public static float ClampAbs(this float value, float max)
		{
			return Math.Max(-max, Math.Min(max, value));
		}

		public static float Max(this float value, float other)
		{
			return Math.Max(value, other);
		}

		/// <summary>
		/// Rounds to the nearest whole number, halves away from zero.
		/// </summary>
		public static float Round(this float value)
		{
			return (float) Math.Round(value, MidpointRounding.AwayFromZero);
		}

		public static float DegreesToRadians(this float degrees)
		{
			return degrees * (float) Math.PI / 180f;
		}

		public static bool FuzzyEqualsZero(this float value, float epsilon = DefaultEpsilon)
		{
			return Math.Abs(value) <= epsilon;
		}

		/// <summary>
		/// True when min &lt;= value &lt;= max.
		/// </summary>
		public static bool IsBetween(this int value, int min, int max)
		{
			return value >= min && value <= max;
		}

		/// <summary>
		/// Color of an 0xRRGGBB number, opaque.
		/// </summary>
		public static Color ToRGB(this int rgb)
		{
			return new Color(((rgb >> 16) & 0xff) / 255f, ((rgb >> 8) & 0xff) / 255f, (rgb & 0xff) / 255f, 1f);
		}
	}
}
