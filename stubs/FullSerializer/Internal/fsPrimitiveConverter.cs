// Replacement of FullSerializer's fsPrimitiveConverter: bool, numbers, string; also enums (by name) and DateTime (ISO 8601 text).
using System;
using System.Globalization;

namespace FullSerializer.Internal
{
	public class fsPrimitiveConverter : fsConverter
	{
		public override bool CanProcess(Type type)
		{
			// Decimal is not taken here, unlike FullSerializer's own primitive converter, which
			// handles it.
			return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(DateTime);
		}

		public override fsResult TrySerialize(object instance, out fsData serialized, Type storageType)
		{
			var inv = CultureInfo.InvariantCulture;
			switch (instance)
			{
				case bool b:
					serialized = new fsData(b);
					break;
				case string s:
					serialized = new fsData(s);
					break;
				case Enum e:
					serialized = new fsData(e.ToString());
					break;
				case DateTime d:
					serialized = new fsData(d.ToString("o", inv));
					break;
				// A float's shortest text, so 0.1f is written 0.1.
				case float f:
					serialized = new fsData(double.Parse(f.ToString("R", inv), inv));
					break;
				case double d:
					serialized = new fsData(d);
					break;
				// A char falls here and is written as its code number, whereas FullSerializer's
				// own converter writes a char as a one-character string.
				default:
					serialized = new fsData(Convert.ToInt64(instance, inv));
					break;
			}
			return fsResult.Success;
		}

		/// <summary>Reads into storageType; a bool, long, double or string when PropertiesDictionaryConverter names the JSON kind.</summary>
		public override fsResult TryDeserialize(fsData data, ref object instance, Type storageType)
		{
			var inv = CultureInfo.InvariantCulture;
			var type = Nullable.GetUnderlyingType(storageType) ?? storageType;
			if (type == typeof(string) || type.IsEnum || type == typeof(DateTime))
			{
				if (!data.IsString)
				{
					return type.IsEnum && data.IsInt64 ? Set(ref instance, Enum.ToObject(type, data.AsInt64)) : FailExpectedType(data, fsDataType.String);
				}
				var s = data.AsString;
				try
				{
					return Set(ref instance, type == typeof(string) ? s
						: type.IsEnum ? Enum.Parse(type, s)
						: (object) DateTime.Parse(s, inv, DateTimeStyles.RoundtripKind));
				}
				catch (Exception e) when (e is FormatException || e is ArgumentException)
				{
					return fsResult.Fail($"Cannot read \"{s}\" as {type}: {e.Message}");
				}
			}
			if (type == typeof(bool))
			{
				return data.IsBool ? Set(ref instance, data.AsBool) : FailExpectedType(data, fsDataType.Boolean);
			}
			if (!data.IsInt64 && !data.IsDouble)
			{
				return FailExpectedType(data, fsDataType.Int64, fsDataType.Double);
			}
			try
			{
				return Set(ref instance, Convert.ChangeType(data.IsInt64 ? data.AsInt64 : (object) data.AsDouble, type, inv));
			}
			catch (OverflowException)
			{
				return fsResult.Fail($"{data} does not fit in {type}");
			}
		}

		private static fsResult Set(ref object instance, object value)
		{
			instance = value;
			return fsResult.Success;
		}
	}
}
