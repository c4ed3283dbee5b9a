/*
 * Pairs a float with an Enabled flag so a serializable field can hold an optional value; the
 * implicit conversions map it to float? and back, with disabled meaning null.
 */
using System;

namespace Assets.Externals.Telriren.UnityUtils.UnityEditor.Utils
{
	[Serializable]
	public struct NullableEditorFloat
	{
		public float Value;
		public bool Enabled;

		public float? GetValue()
		{
			if (!Enabled)
			{
				return null;
			}

			return Value;
		}

		public static implicit operator float?(NullableEditorFloat value)
		{
			return value.GetValue();
		}

		public static implicit operator NullableEditorFloat(float? value)
		{
			// A null input leaves the defaults: Enabled false, Value 0.
			var result = new NullableEditorFloat();
			if (value.HasValue)
			{
				result.Enabled = true;
				result.Value = value.Value;
			}

			return result;
		}
	}
}
