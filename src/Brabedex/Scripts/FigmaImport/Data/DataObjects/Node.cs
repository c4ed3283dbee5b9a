using System.Collections.Generic;
using System.Linq;
using Assets.Brabedex.Scripts.Constants;
using Assets.Telriren.UnityUtils.UnityExtensions;
using UnityEngine;

namespace Brabedex.Scripts.FigmaImport.Data.DataObjects
{
    /// <summary>
    /// A node of a Figma file. Nodes compare by reference: they key the rendered images.
    /// </summary>
    public class Node
    {
        public string id;
        public string name;
        public string type;
        public bool visible = true;
        public List<Node> children;
        public BoundingBox absoluteBoundingBox;
        public float cornerRadius;
        public bool isMask;
        public List<Effect> effects;
        public string characters;
        public TypeStyle style;
        public List<Paint> fills;
        public List<Paint> strokes;
        public float strokeWeight;

        private Node _parent;

        public Vector2 size => absoluteBoundingBox.Size;

        /// <summary>
        /// The top-left corner, y up.
        /// </summary>
        public Vector2 AbsolutePosition =>
            new Vector2(absoluteBoundingBox.x, absoluteBoundingBox.y).Multiply(WorkspaceConstants.AxisDirection);

        /// <summary>
        /// From the parent's top-left corner; a frame's on its page is absolute.
        /// </summary>
        public Vector2 Position => _parent?.absoluteBoundingBox == null
            ? AbsolutePosition
            : AbsolutePosition - _parent.AbsolutePosition;

        /// <summary>
        /// The first solid fill; with none, transparent (texts black).
        /// </summary>
        public Color DefaultFill => SolidColor(fills) ?? (type == FigmaTypes.Text ? Color.black : Color.clear);

        public bool ShouldSkip => !visible || type == FigmaTypes.Slice;

        public bool IsArtboard => _parent?.type == FigmaTypes.Canvas;

        private static readonly string[] RenderedTypes =
            {"VECTOR", "BOOLEAN_OPERATION", "STAR", "LINE", "ELLIPSE", "REGULAR_POLYGON", "COMPONENT", "INSTANCE"};

        /// <summary>
        /// Shown as its rendered image: a shape other than a rectangle, a component, or a node with a fill that
        /// is not solid. Other types have importers of their own, or none.
        /// </summary>
        public bool ShouldRasterize => !IsArtboard && (RenderedTypes.Contains(type) ||
            fills != null && fills.Any(f => f.visible && f.type != FigmaTypes.Solid));

        public bool ShouldProcessChildren => !ShouldRasterize && children != null && children.Count > 0;

        public IEnumerable<Node> EnumerateNotSkippedChildren()
        {
            return children?.Where(c => !c.ShouldSkip) ?? Enumerable.Empty<Node>();
        }

        public bool IsShadowEffect()
        {
            return effects != null && effects.Count > 0 && effects[0].visible && effects[0].type == FigmaTypes.DropShadow;
        }

        public void LinkChildren()
        {
            foreach (var child in children ?? Enumerable.Empty<Node>())
            {
                child._parent = this;
                child.LinkChildren();
            }
        }

        /// <summary>
        /// The first shown solid paint's colour, its alpha times the paint's opacity.
        /// </summary>
        public static Color? SolidColor(List<Paint> paints)
        {
            var paint = paints?.FirstOrDefault(p => p.visible && p.type == FigmaTypes.Solid);
            return paint == null ? (Color?) null : new Color(paint.color.r, paint.color.g, paint.color.b, paint.color.a * paint.opacity);
        }
    }
}
