// Replacement of FullSerializer's fsJsonParser and fsJsonPrinter: JSON text to fsData and back, through Newtonsoft.Json.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FullSerializer
{
	public static class fsJsonParser
	{
		/// <summary>Whole numbers become Int64, numbers with a fraction or exponent Double; on failure data is fsData.Null.</summary>
		public static fsResult Parse(string input, out fsData data)
		{
			data = fsData.Null;
			if (string.IsNullOrWhiteSpace(input))
			{
				return fsResult.Fail("No JSON input");
			}
			try
			{
				using (var reader = new JsonTextReader(new StringReader(input)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Double })
				{
					var token = JToken.ReadFrom(reader);
					while (reader.Read())
					{
						if (reader.TokenType != JsonToken.Comment)
						{
							return fsResult.Fail($"Unexpected text after the JSON value at line {reader.LineNumber}, position {reader.LinePosition}");
						}
					}
					data = FromToken(token);
					return fsResult.Success;
				}
			}
			catch (JsonException e)
			{
				return fsResult.Fail(e.Message);
			}
		}

		private static fsData FromToken(JToken token)
		{
			switch (token.Type)
			{
				case JTokenType.Object:
					var dict = new Dictionary<string, fsData>();
					foreach (var p in (JObject) token)
					{
						dict[p.Key] = FromToken(p.Value);
					}
					return new fsData(dict);
				case JTokenType.Array:
					return new fsData(token.Select(FromToken).ToList());
				case JTokenType.Integer:
					var value = ((JValue) token).Value;
					return value is System.Numerics.BigInteger big ? new fsData((double) big) : new fsData(System.Convert.ToInt64(value));
				case JTokenType.Float:
					return new fsData((double) token);
				case JTokenType.Boolean:
					return new fsData((bool) token);
				case JTokenType.Null:
				case JTokenType.Undefined:
					return fsData.Null;
				default:
					return new fsData((string) token);
			}
		}
	}

	public static class fsJsonPrinter
	{
		public static string PrettyJson(fsData data)
		{
			return ToToken(data).ToString(Formatting.Indented);
		}

		public static string CompressedJson(fsData data)
		{
			return ToToken(data).ToString(Formatting.None);
		}

		private static JToken ToToken(fsData data)
		{
			switch (data.Type)
			{
				case fsDataType.Object:
					return new JObject(data.AsDictionary.Select(p => new JProperty(p.Key, ToToken(p.Value))));
				case fsDataType.Array:
					return new JArray(data.AsList.Select(ToToken));
				case fsDataType.Double:
					return new JValue(data.AsDouble);
				case fsDataType.Int64:
					return new JValue(data.AsInt64);
				case fsDataType.Boolean:
					return new JValue(data.AsBool);
				case fsDataType.String:
					return new JValue(data.AsString);
				default:
					return JValue.CreateNull();
			}
		}
	}
}
