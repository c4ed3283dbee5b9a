/*
 * Converts implicitly both ways with Unity's Color, packing each channel into one byte.
 */
using System;
using UnityEngine;
using Assets.Brabedex.Scripts.Serialization.Json;

namespace Assets.Brabedex.Scripts.Serialization
{
	/// <summary>
	/// A colour as kept in documents: 0-255 channels packed red first, written as "#rrggbbaa".
	/// </summary>
	[Serializable]
	[JsonTypeName("Color")]
	public struct SerializableColor
	{
		public uint Rgba;

		public SerializableColor(byte r, byte g, byte b, byte a)
		{
			// Red 255, green 128, blue 0 and alpha 255 pack to 0xFF8000FF.
			Rgba = (uint) r << 24 | (uint) g << 16 | (uint) b << 8 | a;
		}

		private float Channel(int shift)
		{
			// A channel of 128 reads as about 0.502.
			return (Rgba >> shift & 255) / 255f;
		}

		public float A => Channel(0);

		public static implicit operator SerializableColor(Color color)
		{
			// Color32 clamps each channel to 0-1 and scales it to a byte, so precision beyond
			// 1/255 is lost.
			Color32 c = color;
			return new SerializableColor(c.r, c.g, c.b, c.a);
		}

		public static implicit operator Color(SerializableColor color)
		{
			return new Color(color.Channel(24), color.Channel(16), color.Channel(8), color.Channel(0));
		}
	}
}
