using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Externals.Telriren.UnityUtils.Threading;

namespace Brabedex.Scripts.Video
{
	/// <summary>
	/// ffmpeg or ffprobe writing one file, run through CancelableProcess; Run fails with an
	/// IOException when the file has not been written.
	/// </summary>
	public class FfmpegTask : ICancelableTask
	{
		private readonly CancelableProcess _process;
		private readonly string _output;

		private FfmpegTask(string tool, string arguments, string output)
		{
			_output = output;
			_process = new CancelableProcess(new ProcessStartInfo(tool, arguments + " " + Quote(output))
			{
				UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
			});
		}

		public static FfmpegTask Ffmpeg(string arguments, string output)
		{
			return new FfmpegTask("ffmpeg", "-v error -nostdin -y " + arguments, output);
		}

		/// <summary>
		/// Writes the video's duration in seconds to the output.
		/// </summary>
		public static FfmpegTask Duration(string video, string output)
		{
			return new FfmpegTask("ffprobe", "-v error -show_entries format=duration -of csv=p=0 " + Quote(video) + " -o", output);
		}

		public static string Quote(string path)
		{
			return "\"" + path + "\"";
		}

		/// <summary>
		/// The nearest even number of pixels (H.264 needs even sizes), at least 2.
		/// </summary>
		public static int Even(float value)
		{
			return Math.Max(2, (int)Math.Round(value / 2) * 2);
		}

		public async Task Run()
		{
			File.Delete(_output);
			await _process.Run();
			if (!File.Exists(_output) || new FileInfo(_output).Length == 0)
				throw new IOException("Cannot write " + _output);
		}

		public void TryCancel()
		{
			_process.TryCancel();
		}
	}
}
