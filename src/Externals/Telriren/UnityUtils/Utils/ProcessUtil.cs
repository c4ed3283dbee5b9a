using System.Diagnostics;
using Debug = UnityEngine.Debug;

namespace Externals.Telriren.UnityUtils.Utils
{
	public static class ProcessUtil
	{
		/// <summary>
		/// Runs a program and waits for it to exit, logging what it writes. The arguments are read
		/// by the shell (POSIX quoting). With logErrorToOutput false, what it writes to stderr is
		/// logged as an error.
		/// </summary>
		public static void Run(string file, string arguments, bool logErrorToOutput)
		{
			var startInfo = new ProcessStartInfo("/bin/sh")
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				CreateNoWindow = true
			};
			startInfo.ArgumentList.Add("-c");
			startInfo.ArgumentList.Add("exec \"$0\" " + arguments);
			startInfo.ArgumentList.Add(file);

			using (var process = Process.Start(startInfo))
			{
				var output = process.StandardOutput.ReadToEndAsync();
				var error = process.StandardError.ReadToEndAsync();
				process.WaitForExit();

				if (output.Result.Length > 0)
				{
					Debug.Log(output.Result);
				}
				if (error.Result.Length > 0)
				{
					if (logErrorToOutput)
						Debug.Log(error.Result);
					else
						Debug.LogError(error.Result);
				}
			}
		}
	}
}
