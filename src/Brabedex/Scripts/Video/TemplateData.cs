using UnityEngine;

namespace Brabedex.Scripts.Video
{
	/// <summary>
	/// A device template to frame a video in; a null Path is Blank (no frame).
	/// </summary>
	public class TemplateData
	{
		public TemplateData(string name, string path)
		{
			Name = name;
			Path = path;
		}

		public string Name { get; }
		public string Path { get; }

		/// <summary>
		/// Path under the built-in templates (StreamingAssets/Templates); an absolute Path stays as it is.
		/// </summary>
		public virtual string Folder => System.IO.Path.Combine(Application.streamingAssetsPath, "Templates", Path);
	}
}
