using System;
using System.IO;
using FullSerializer;

namespace Telriren.UnitySerialization
{
	public static class JsonUtil
	{
		/// <summary>
		/// The object in a JSON file; null when the file is missing or empty. Bad JSON throws a
		/// FormatException.
		/// </summary>
		public static T DeserializeFile<T>(string path) where T : class
		{
			var text = File.Exists(path) ? File.ReadAllText(path) : null;
			if (string.IsNullOrWhiteSpace(text))
			{
				return null;
			}
			object result = null;
			var parsed = fsJsonParser.Parse(text, out var data);
			var read = parsed.Failed ? parsed : new fsSerializer().TryDeserialize(data, typeof(T), ref result);
			if (read.Failed)
			{
				throw new FormatException(path + ": " + read.FormattedMessages);
			}
			return (T) result;
		}
	}
}
