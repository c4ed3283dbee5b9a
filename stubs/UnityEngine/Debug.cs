// Stand-in for Unity's Debug: log messages written to the console and raised as Application log events; nothing is drawn.
using System;

namespace UnityEngine
{
	public enum LogType
	{
		Error = 0,
		Assert = 1,
		Warning = 2,
		Log = 3,
		Exception = 4,
	}

	public static class Debug
	{
		private static readonly object Lock = new object();


		/// <summary>
		/// Unity by default passes a stack trace with ordinary logs and warnings too; these pass an
		/// empty one to log event handlers.
		/// </summary>
		public static void Log(object message) => Write(LogType.Log, Text(message), "");
		public static void LogWarning(object message) => Write(LogType.Warning, Text(message), "");
		public static void LogError(object message) => Write(LogType.Error, Text(message), Environment.StackTrace);

		public static void LogException(Exception exception)
		{
			Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true)
		{
		}

		private static string Text(object message) => message == null ? "Null" : message.ToString();

		private static void Write(LogType type, string condition, string stackTrace)
		{
			var label = type == LogType.Log ? "Log" : type == LogType.Assert ? "Error" : type.ToString();
			lock (Lock)
			{
				Console.Out.WriteLine("[" + label + "] " + condition);
				if (type == LogType.Exception && stackTrace.Length > 0)
				{
					Console.Out.WriteLine(stackTrace);
				}
				Console.Out.Flush();
			}
			Application.RaiseLog(condition, stackTrace, type);
		}
	}
}
