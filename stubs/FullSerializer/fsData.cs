// Replacement of FullSerializer's fsData: one JSON value (null, bool, Int64, double, string, list or object).
using System;
using System.Collections.Generic;

namespace FullSerializer
{
	public enum fsDataType
	{
		Array,
		Object,
		Double,
		Int64,
		Boolean,
		String,
		Null
	}

	public sealed class fsData
	{
		/// <summary>Shared JSON null.</summary>
		public static readonly fsData Null = new fsData();

		private readonly object _value;

		public fsDataType Type { get; }

		public fsData()
		{
			Type = fsDataType.Null;
		}

		public fsData(bool value)
		{
			Type = fsDataType.Boolean;
			_value = value;
		}

		public fsData(double value)
		{
			Type = fsDataType.Double;
			_value = value;
		}

		public fsData(long value)
		{
			Type = fsDataType.Int64;
			_value = value;
		}

		public fsData(string value)
		{
			Type = value == null ? fsDataType.Null : fsDataType.String;
			_value = value;
		}

		public fsData(Dictionary<string, fsData> dict)
		{
			Type = fsDataType.Object;
			_value = dict ?? throw new ArgumentNullException(nameof(dict));
		}

		public fsData(List<fsData> list)
		{
			Type = fsDataType.Array;
			_value = list ?? throw new ArgumentNullException(nameof(list));
		}

		public static fsData CreateDictionary()
		{
			return new fsData(new Dictionary<string, fsData>());
		}

		public static fsData CreateList(int capacity)
		{
			return new fsData(new List<fsData>(capacity));
		}

		public bool IsNull => Type == fsDataType.Null;
		public bool IsBool => Type == fsDataType.Boolean;
		public bool IsDouble => Type == fsDataType.Double;
		public bool IsInt64 => Type == fsDataType.Int64;
		public bool IsString => Type == fsDataType.String;
		public bool IsList => Type == fsDataType.Array;
		public bool IsDictionary => Type == fsDataType.Object;

		public bool AsBool => As<bool>(fsDataType.Boolean);
		public double AsDouble => As<double>(fsDataType.Double);
		public long AsInt64 => As<long>(fsDataType.Int64);

		/// <summary>The text, or null when this is not a string.</summary>
		public string AsString => _value as string;

		/// <summary>The live entries: changing them changes this value.</summary>
		public Dictionary<string, fsData> AsDictionary => As<Dictionary<string, fsData>>(fsDataType.Object);

		/// <summary>The live items: changing them changes this value.</summary>
		public List<fsData> AsList => As<List<fsData>>(fsDataType.Array);

		private T As<T>(fsDataType type)
		{
			if (Type != type)
			{
				throw new InvalidCastException($"fsData is {Type}, not {type}");
			}
			return (T) _value;
		}

		public override string ToString()
		{
			return fsJsonPrinter.CompressedJson(this);
		}
	}
}
