using System;
using UnityEngine;

namespace Assets.Brabedex.Scripts.Serialization
{
	/// <summary>
	/// A colour as kept in documents.
	/// </summary>
	[Serializable]
	public struct SerializableColor
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public float A => a;

		public static implicit operator SerializableColor(Color color)
		{
			return new SerializableColor {r = color.r, g = color.g, b = color.b, a = color.a};
		}

		public static implicit operator Color(SerializableColor color)
		{
			return new Color(color.r, color.g, color.b, color.a);
		}
	}
}
