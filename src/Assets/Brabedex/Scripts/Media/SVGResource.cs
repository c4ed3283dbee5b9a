/*
 * Caches the parsed asset. Reading Size parses the file if no asset is cached yet, and a reload
 * clears the cache.
 */
using System.IO;
using Brabedex.Scripts.Serialization.Media;
using SVGImporter;
using UnityEngine;

namespace Assets.Brabedex.Scripts.Media
{
	/// <summary>
	/// An SVG file, read once when first needed.
	/// </summary>
	public class SVGResource : MediaResource
	{
		private SVGAsset _asset;

		public SVGResource(MediaManager manager, MediaResourceData data) : base(manager, data)
		{
		}

		public override Vector2 Size => GetAsset().bounds.size;

		protected override void OnReload()
		{
			_asset = null;
		}

		public SVGAsset GetAsset()
		{
			// The file is read as text and parsed only when nothing is cached.
			return _asset != null ? _asset : _asset = SVGAsset.Load(File.ReadAllText(FullPath));
		}
	}
}
