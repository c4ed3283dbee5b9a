/*
 * Keeps the user's settings in one lazily made instance: the first read of Instance calls Load,
 * which starts from the property defaults and reads the config file over them. Save writes the
 * current values back to the same path as JSON text.
 */
using System.IO;
using Assets.Brabedex.Scripts.Constants;
using Assets.Brabedex.Scripts.Serialization.Json;
using FullSerializer;

namespace Brabedex.Scripts.WorkspaceParts
{
	/// <summary>
	/// The user's settings, read once from the config file (JSON); defaults where it is missing or
	/// unreadable.
	/// </summary>
	public class BrabedexData
	{
		private static BrabedexData _instance;

		public float InterfaceScale { get; set; } = 1;

		public float MaxVideoResolution { get; set; } = BrabedexConstants.MaxVideoResolution;

		public static BrabedexData Instance => _instance ?? (_instance = Load());

		private static BrabedexData Load()
		{
			var data = new BrabedexData();
			var path = BrabedexFileConstants.ConfigFilePath;
			// A missing file, text that fails to parse, or JSON whose root is not an object leaves
			// every setting at its default.
			if (File.Exists(path) && fsJsonParser.Parse(File.ReadAllText(path), out var json).Succeeded && json.IsDictionary)
			{
				new fsSerializer().TryDeserialize(json, ref data);
			}
			return data;
		}

		public void Save()
		{
			File.WriteAllText(BrabedexFileConstants.ConfigFilePath, BrabedexJsonUtil.SerializeToText(this));
		}
	}
}
