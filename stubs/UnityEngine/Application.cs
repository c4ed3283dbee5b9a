// Stand-in for Unity's Application: version and paths of the installed program, quit and log events.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		private static string _version;
		private static bool _quitRaised;

		public static event Action quitting;
		public static event LogCallback logMessageReceivedThreaded;

		public static string version
		{
			get
			{
				ReadSettings();
				return _version;
			}
		}

		public static string persistentDataPath
		{
			get
			{
				var path = Environment.GetEnvironmentVariable("BRABEDEX_DATA");
				if (string.IsNullOrEmpty(path))
				{
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "Brabedex");
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		public static bool isPlaying => true;
		public static bool isEditor => false;
		public static int targetFrameRate { get; set; } = -1;

		public static void Quit()
		{
			PlayerLoop.QuitRequested = true;
			if (!_quitRaised)
			{
				_quitRaised = true;
				quitting?.Invoke();
			}
		}

		public static void ResetState()
		{
			_quitRaised = false;
			quitting = null;
			targetFrameRate = -1;
		}

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
		}

		/// <summary>
		/// Unity's version is the bundle version set in the Player Settings; this stub parses
		/// bundleVersion from ProjectSettings/ProjectSettings.asset under the program's folder, and
		/// gives an empty string without that file.
		/// </summary>
		private static void ReadSettings()
		{
			if (_version != null)
			{
				return;
			}
			var version = "";
			var path = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "ProjectSettings.asset");
			if (File.Exists(path))
			{
				foreach (var line in File.ReadLines(path))
				{
					var trimmed = line.Trim();
					if (trimmed.StartsWith("bundleVersion:"))
					{
						version = trimmed.Substring("bundleVersion:".Length).Trim();
					}
				}
			}
			_version = version;
		}
	}
}
