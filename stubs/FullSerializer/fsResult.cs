// Replacement of FullSerializer's fsResult: success or failure of a step, with its warnings and errors.
using System.Collections.Generic;
using System.Linq;

namespace FullSerializer
{
	public struct fsResult
	{
		public static readonly fsResult Success = new fsResult();

		/// <summary>
		/// A default fsResult counts as a success here, as only Fail sets this; FullSerializer
		/// keeps a success flag instead, so its default fsResult is a failure.
		/// </summary>
		private bool _failed;
		private List<string> _messages;

		public static fsResult Warn(string warning)
		{
			return new fsResult { _messages = new List<string> { warning } };
		}

		public static fsResult Fail(string error)
		{
			return new fsResult { _failed = true, _messages = new List<string> { error } };
		}

		public bool Failed => _failed;
		public bool Succeeded => !_failed;

		public IEnumerable<string> RawMessages => _messages ?? Enumerable.Empty<string>();
		public string FormattedMessages => string.Join(",\n", RawMessages);

		/// <summary>Failed if either failed; the messages of both.</summary>
		public static fsResult operator +(fsResult a, fsResult b)
		{
			return new fsResult
			{
				_failed = a._failed || b._failed,
				_messages = a._messages == null ? b._messages : b._messages == null ? a._messages : a._messages.Concat(b._messages).ToList()
			};
		}

		public override string ToString()
		{
			return (_failed ? "Failed" : "Succeeded") + (_messages == null ? "" : ": " + FormattedMessages);
		}
	}
}
