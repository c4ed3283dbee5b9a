/*
 * Maps a JSON value kind to the CLR type it reads back as, such as Int64 to long and Null to
 * object; the map is built once in the static constructor.
 */
using System;
using System.Collections.Generic;
using FullSerializer;
using Assets.Telriren.UnityUtils.Extensions;

namespace Brabedex.Scripts.Serialization.Converters
{
	public static class fsDataTypeExtensions
	{
		private static readonly Dictionary<fsDataType, Type> TypeMap;

		static fsDataTypeExtensions()
		{
			TypeMap = new Dictionary<fsDataType, Type>();
			TypeMap.Add(fsDataType.Boolean, typeof(bool));
			TypeMap.Add(fsDataType.Double, typeof(double));
			TypeMap.Add(fsDataType.Int64, typeof(Int64));
			TypeMap.Add(fsDataType.String, typeof(string));
			TypeMap.Add(fsDataType.Null, typeof(object));
		}

		public static Type GetValueType(this fsDataType dataType)
		{
			Type result = TypeMap.TryGetValue(dataType);
			// Array and Object have no entry, so they throw here.
			if (result == null)
			{
				throw new Exception($"No corresponding type for {dataType}");
			}

			return result;
		}
	}
}
