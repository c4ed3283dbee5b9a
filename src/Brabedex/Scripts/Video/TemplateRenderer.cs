using System;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Assets.Telriren.UnityTools.Behaviour;
using Assets.Telriren.UnityTools.UnityExtensions;
using Assets.Telriren.UnityUtils.UnityExtensions;
using UnityEngine;

namespace Brabedex.Scripts.Video
{
	/// <summary>
	/// Renders the video of the dialog's TemplateContainer framed in its template into a new MP4
	/// file, with ffmpeg: the video scaled onto the screen, padded to the template, the frame art
	/// over it, all scaled to the size asked.
	/// </summary>
	public class TemplateRenderer : BehaviourBase
	{
		public event Action<float> ProgressEvent;

		public async Task<string> RenderTemplate(Vector2 size)
		{
			var container = this.GetComponent<TemplateContainer>("TemplateView/TemplateContainer");
			var output = Path.Combine(Path.GetTempPath(), "brabedex-" + Guid.NewGuid().ToString("N"));
			var durationFile = output + ".txt";
			var progressFile = output + ".progress";
			output += ".mp4";
			try
			{
				await FfmpegTask.Duration(container.VideoPath, durationFile).Run();
				var duration = double.Parse(File.ReadAllText(durationFile), CultureInfo.InvariantCulture);
				var rendering = FfmpegTask.Ffmpeg(Arguments(container, size, progressFile), output).Run();
				while (!rendering.IsCompleted)
				{
					ProgressEvent.Dispatch(ReadProgress(progressFile, duration));
					await NextFrame();
				}
				await rendering;
				ProgressEvent.Dispatch(1f);
				return output;
			}
			finally
			{
				File.Delete(durationFile);
				File.Delete(progressFile);
			}
		}

		private static string Arguments(TemplateContainer container, Vector2 size, string progressFile)
		{
			var screen = container.Screen;
			var filter = string.Format(CultureInfo.InvariantCulture, "[0:v]scale={0}:{1},setsar=1,pad={2}:{3}:{4}:{5}",
				Mathf.RoundToInt(screen.width), Mathf.RoundToInt(screen.height), Mathf.RoundToInt(container.Size.x),
				Mathf.RoundToInt(container.Size.y), Mathf.RoundToInt(screen.x), Mathf.RoundToInt(screen.y));
			var inputs = "-i " + FfmpegTask.Quote(container.VideoPath);
			if (container.FramePath != null)
			{
				inputs += " -i " + FfmpegTask.Quote(container.FramePath);
				filter += string.Format("[v];[1:v]scale={0}:{1}[f];[v][f]overlay", Mathf.RoundToInt(container.Size.x), Mathf.RoundToInt(container.Size.y));
			}
			filter += ",scale=" + FfmpegTask.Even(size.x) + ":" + FfmpegTask.Even(size.y) + ",setsar=1";
			return "-progress " + FfmpegTask.Quote(progressFile) + " " + inputs + " -filter_complex \"" + filter + "\" -an -c:v libx264 -pix_fmt yuv420p";
		}

		/// <summary>
		/// The share of the video done, from the last out_time_us of ffmpeg's progress file.
		/// </summary>
		private static float ReadProgress(string progressFile, double duration)
		{
			var text = File.Exists(progressFile) ? File.ReadAllText(progressFile) : string.Empty;
			var start = text.LastIndexOf("out_time_us=", StringComparison.Ordinal);
			long microseconds;
			if (start < 0 || !long.TryParse(text.Substring(start + 12).Split('\n')[0], out microseconds))
				return 0;
			return Mathf.Clamp01((float)(microseconds / 1e6 / duration));
		}
	}
}
