/*
 * Stores every uint member as "#" plus eight lowercase hex digits and reads it back from the same
 * text form.
 */
using System;
using System.Globalization;
using FullSerializer;

namespace Brabedex.Scripts.Serialization.Converters
{
	public class HexColorConverter : fsConverter
	{
		public override bool CanProcess(Type type)
		{
			return type == typeof(uint);
		}

		public override fsResult TrySerialize(object instance, out fsData serialized, Type storageType)
		{
			// x08 pads to eight digits, so 255 becomes "#000000ff" and 0xFFFFFFFF becomes
			// "#ffffffff".
			serialized = new fsData($"#{instance:x08}");
			return fsResult.Success;
		}

		public override fsResult TryDeserialize(fsData data, ref object instance, Type storageType)
		{
			string color = data.AsString;
			if (color == null || !color.StartsWith("#"))
			{
				return fsResult.Fail("Color has to start with \"#\"");
			}
			// The hex digits after the "#" are parsed with invariant culture, so "#ff" reads back
			// as 255.
			uint.TryParse(color.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var value);
			instance = value;
			return fsResult.Success;
		}
	}
}
