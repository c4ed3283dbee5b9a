// Stand-in for the SVG importer asset's SVGImage: a UI graphic showing an SVG asset; nothing is drawn.
using UnityEngine.UI;

namespace SVGImporter
{
	public class SVGImage : MaskableGraphic
	{
		public SVGAsset vectorGraphics { get; set; }
	}
}
