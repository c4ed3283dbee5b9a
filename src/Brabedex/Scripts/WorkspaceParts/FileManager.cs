using System.IO;
using Assets.Brabedex.Scripts.Constants;
using Brabedex.Scripts.Video;
using Externals.Telriren.UnityUtils.Threading;

namespace Brabedex.Scripts.WorkspaceParts
{
	/// <summary>
	/// The document's file and the files saved from it.
	/// </summary>
	public class FileManager
	{
		/// <summary>
		/// The open document's file, null when it has none.
		/// </summary>
		public string CurrentFile { get; set; }

		/// <summary>
		/// Saves the video as fileName in format ("mp4" or "gif"): a copy when it is in that format
		/// already (the work is done: null), else a task converting it, MP4 at bitRate. Throws
		/// IOException or UnauthorizedAccessException when fileName cannot be written.
		/// </summary>
		public ICancelableTask SaveVideoFile(string existingFile, string format, string fileName, int bitRate)
		{
			File.Create(fileName).Dispose();
			if (Path.GetExtension(existingFile) == "." + format)
			{
				File.Copy(existingFile, fileName, true);
				return null;
			}
			var output = format == BrabedexFileConstants.GifExtension
				? "-vf \"split[a][b];[a]palettegen[p];[b][p]paletteuse\""
				: "-an -c:v libx264 -pix_fmt yuv420p -b:v " + bitRate + " -vf \"scale=trunc(iw/2)*2:trunc(ih/2)*2\"";
			return FfmpegTask.Ffmpeg("-i " + FfmpegTask.Quote(existingFile) + " " + output, fileName);
		}
	}
}
