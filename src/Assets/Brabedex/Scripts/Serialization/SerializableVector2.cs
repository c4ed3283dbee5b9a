/*
 * A plain x/y copy of Vector2 for serialization. It converts both ways only by explicit cast.
 */
using System;
using UnityEngine;

namespace Assets.Brabedex.Scripts.Serialization
{
	[Serializable]
	public struct SerializableVector2
	{
		public float x;
		public float y;

		public static explicit operator SerializableVector2(Vector2 vector)
		{
			return new SerializableVector2 {x = vector.x, y = vector.y};
		}

		public static explicit operator Vector2(SerializableVector2 vector)
		{
			return new Vector2(vector.x, vector.y);
		}
	}
}
