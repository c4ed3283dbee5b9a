using System.Collections.Generic;
using Assets.Brabedex.Scripts.Constants;
using Assets.Brabedex.Scripts.Hierarchy;
using Assets.Telriren.UnityUtils.UnityExtensions;
using Brabedex.Scripts.SyncImport.Data;
using UnityEngine;

namespace Brabedex.Scripts.SketchImport
{
	/// <summary>
	/// A layer as the export plugin writes it (export.json); the root is the page, its children the
	/// artboards. Points, y downward: Origin is the unrotated layer's top-left corner in its parent,
	/// Frame its unrotated rect there and InfluenceRect the rect of its image (shadows included).
	/// Opacity runs to WorkspaceConstants.MaxOpacity.
	/// </summary>
	public class SketchLayer : ISyncNode
	{
		public const string ArtboardType = "Artboard";

		public string Id { get; set; }
		public string Name { get; set; }
		public string Type { get; set; }
		public bool IsVisible { get; set; } = true;
		public bool HasGraphics { get; set; }
		public bool IsMask { get; set; }
		public bool IsMasked { get; set; }
		public bool HasEnabledFill { get; set; }
		public bool NoFill { get; set; }
		public float Opacity { get; set; } = WorkspaceConstants.MaxOpacity;
		public float Rotation { get; set; }
		public Vector2 Origin { get; set; }
		public Vector2 Size { get; set; }
		public SketchRect Frame { get; set; }
		public SketchRect InfluenceRect { get; set; }
		public Color? Color { get; set; }
		public SketchTextData TextData { get; set; }
		public List<SketchLayer> Children { get; set; } = new List<SketchLayer>();

		public Vector2 UnityOrigin => Origin.Multiply(WorkspaceConstants.AxisDirection);

		Vector2? ISyncNode.Size => Size;

		IEnumerable<ISyncNode> ISyncNode.Children => Children ?? new List<SketchLayer>();

		public ItemType GetMatchingType()
		{
			return Type == ArtboardType ? ItemType.Artboard : TextData != null ? ItemType.Text : ItemType.Rectangle;
		}
	}

	public class SketchRect
	{
		public float X;
		public float Y;
		public float Width;
		public float Height;

		public Vector2 Position => new Vector2(X, Y);
		public Vector2 Size => new Vector2(Width, Height);
	}
}
