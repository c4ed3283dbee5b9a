// Stand-in for Unity's Application: version and paths of the installed program, quit and log events.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		LinuxPlayer = 13,
		LinuxEditor = 16,
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		private static string _version;
		private static string _productName;
		private static bool _quitRaised;

		public static event Action quitting;
		public static event LogCallback logMessageReceived;
		public static event LogCallback logMessageReceivedThreaded;

		public static bool QuitRequested { get; set; }

		public static string version
		{
			get
			{
				ReadSettings();
				return _version;
			}
		}

		public static string productName
		{
			get
			{
				ReadSettings();
				return _productName;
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

		public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
		public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		public static bool isPlaying => true;
		public static bool isEditor => false;
		public static bool isFocused { get; set; } = true;
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL: " + url);
		}

		public static void Quit()
		{
			QuitRequested = true;
			PlayerLoop.QuitRequested = true;
			if (!_quitRaised)
			{
				_quitRaised = true;
				quitting?.Invoke();
			}
		}

		public static void ResetState()
		{
			QuitRequested = false;
			_quitRaised = false;
			quitting = null;
			isFocused = true;
			runInBackground = false;
			targetFrameRate = -1;
		}

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
			logMessageReceived?.Invoke(condition, stackTrace, type);
		}

		private static void ReadSettings()
		{
			if (_version != null)
			{
				return;
			}
			string version = "", product = "";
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
					else if (trimmed.StartsWith("productName:"))
					{
						product = trimmed.Substring("productName:".Length).Trim();
					}
				}
			}
			_productName = product;
			_version = version;
		}
	}
}
