/*
 * JSON clipboard envelope tagged "Clipboard", built from a session id, from a data object, or
 * empty.
 */
using Assets.Brabedex.Scripts.Serialization.Json;

namespace Assets.Brabedex.Scripts.CopyPaste.TransferObjects
{
	[JsonTypeName("Clipboard")]
	public class ClipboardData
	{
		public string SessionId;
		public object Data;

		public ClipboardData(string sessionId)
		{
			SessionId = sessionId;
		}

		public ClipboardData(object data)
		{
			Data = data;
		}

		public ClipboardData() {}

	}
}
