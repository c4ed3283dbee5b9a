/*
 * Plain value classes for a Figma node's box, paints, effects and text style, with fields named as
 * in the API's JSON. Defaults such as visible true, opacity 1 and weight 400 hold unless a value
 * is set.
 */
using UnityEngine;

namespace Brabedex.Scripts.FigmaImport.Data.DataObjects
{
    /// <summary>
    /// Figma's "Rectangle": absolute coordinates, y down.
    /// </summary>
    public class BoundingBox
    {
        public float x, y, width, height;

        public Vector2 Size => new Vector2(width, height);
    }

    public class Paint
    {
        public string type;
        public bool visible = true;
        public float opacity = 1;
        public Color color;
    }

    public class Effect
    {
        public string type;
        public bool visible = true;
        public float radius;
        public Vector2 offset;
        public Color color;
    }

    public class TypeStyle
    {
        public string fontFamily;
        public float fontWeight = 400;
        public bool italic;
        public float fontSize;
        public string textAlignHorizontal;
        public float lineHeightPercent = 100;

        /// <summary>
        /// A weight of 700 or more counts as bold, so the default 400 is regular.
        /// </summary>
        public bool IsBold => fontWeight >= 700;
        public bool IsItalic => italic;
    }
}
