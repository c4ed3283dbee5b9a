using System;
using Brabedex.Scripts.Serialization.Converters;
using FullSerializer;

namespace Assets.Brabedex.Scripts.Serialization.Json
{
	/// <summary>
	/// Documents, clipboard contents and settings as JSON text. A failure throws a FormatException
	/// with the serializer's messages.
	/// </summary>
	public static class BrabedexJsonUtil
	{
		private static readonly fsSerializer Serializer = CreateSerializer();

		private static fsSerializer CreateSerializer()
		{
			var serializer = new fsSerializer();
			serializer.AddConverter(new PropertiesDictionaryConverter());
			serializer.AddConverter(new EasingConverter());
			serializer.AddConverter(new HexColorConverter());
			// Type names read back lose their assembly before their alias is looked up.
			serializer.AddProcessor(new AssemblyRemoveProcessor());
			serializer.AddProcessor(new TypeAliasProcessor());
			return serializer;
		}

		public static string SerializeToText<T>(T data)
		{
			fsData json;
			lock (Serializer)
			{
				Check(Serializer.TrySerialize(typeof(T), data, out json));
			}
			return fsJsonPrinter.PrettyJson(json);
		}

		public static T DeserializeFromText<T>(string text)
		{
			Check(fsJsonParser.Parse(text, out var json));
			object result = null;
			lock (Serializer)
			{
				Check(Serializer.TryDeserialize(json, typeof(T), ref result));
			}
			return (T) result;
		}

		private static void Check(fsResult result)
		{
			if (result.Failed)
			{
				throw new FormatException(result.FormattedMessages);
			}
		}
	}
}
