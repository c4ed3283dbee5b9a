// Stand-in for the SVG importer asset's SVGAsset: an SVG document whose bounds come from its width/height or viewBox; no shapes are read.
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using UnityEngine;

namespace SVGImporter
{
	public class SVGAsset : ScriptableObject
	{
		public Bounds bounds { get; private set; }

		/// <summary>Reads an SVG document's text; lengths in other units than pixels are taken as pixels.</summary>
		public static SVGAsset Load(string svg)
		{
			var root = XDocument.Parse(svg).Root;
			var box = ((string)root.Attribute("viewBox") ?? "").Split(new[] { ' ', ',' }, System.StringSplitOptions.RemoveEmptyEntries);
			var size = new Vector2(Length(root, "width", box, 2), Length(root, "height", box, 3));
			var asset = CreateInstance<SVGAsset>();
			asset.bounds = new Bounds(size / 2, size);
			return asset;
		}

		private static float Length(XElement root, string name, string[] viewBox, int index)
		{
			var match = Regex.Match((string)root.Attribute(name) ?? "", @"^\s*([0-9.]+)\s*[a-z]*\s*$");
			var text = match.Success ? match.Groups[1].Value : viewBox.Length == 4 ? viewBox[index] : "0";
			return float.Parse(text, CultureInfo.InvariantCulture);
		}
	}
}
