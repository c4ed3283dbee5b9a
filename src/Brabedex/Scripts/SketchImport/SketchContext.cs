using FullSerializer;

namespace Brabedex.Scripts.SketchImport
{
	/// <summary>
	/// The choices handed to the export plugin as JSON, and the folder it writes to.
	/// </summary>
	public class SketchContext
	{
		public int ScaleFactor { get; private set; }
		public bool OnlySelectedArtboards { get; private set; }
		public bool RasterizeTexts { get; private set; }
		public bool ResizeArtboards { get; private set; }
		public string Path { get; private set; }

		public SketchContext(int scaleFactor, bool onlySelectedArtboards, bool rasterizeTexts, bool resizeArtboards)
		{
			ScaleFactor = scaleFactor;
			OnlySelectedArtboards = onlySelectedArtboards;
			RasterizeTexts = rasterizeTexts;
			ResizeArtboards = resizeArtboards;
		}

		public void SetPath(string path)
		{
			Path = path;
		}

		public string ToJSON()
		{
			new fsSerializer().TrySerialize(this, out var data);
			return fsJsonPrinter.CompressedJson(data);
		}
	}
}
