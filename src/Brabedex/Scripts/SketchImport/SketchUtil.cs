/*
 * Positions, sizes and rotates workspace items from Sketch layer geometry. The layer overload sets
 * opacity and, when a frame is available, the size, the anchor and a pivot derived from the
 * layer's size. Every path then zeroes rotation, sets the local position, and reapplies the
 * rotation inside a KeepGlobalAnchorPosition scope for the chosen pivot.
 */
using Assets.Brabedex.Scripts.Constants;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Telriren.UnityUtils.Extensions;
using Assets.Telriren.UnityUtils.UnityExtensions;
using Assets.Telriren.UnityUtils.UnityUtils;
using UnityEngine;

namespace Brabedex.Scripts.SketchImport
{
    public static class SketchUtil
    {
        /// <summary>
        /// The default pivot, given in normalized anchor coordinates.
        /// </summary>
        private static readonly Vector2 Center = new Vector2(0.5F, 0.5F);

        public static void RotateAroundCenter(Item item, float rotation)
        {
            RotateAroundCenter(item, rotation, Center);
        }

        static void RotateAroundCenter(Item item, float rotation, Vector2 centerAnchor)
        {
            // The rotation is set inside the scope of KeepGlobalAnchorPosition for the given
            // anchor, so its disposal runs right after the rotation changes.
            using (new KeepGlobalAnchorPosition(item.RectTransform, centerAnchor))
            {
                item.Rotation = rotation;
            }
        }

        public static void ApplyItemTransform(Item item, Vector2 position, float rotation)
        {
            ApplyItemTransform(item, position, rotation, Center);
        }

        public static void ApplyItemTransform(Item item, Vector2 position, float rotation, Vector2 centerAnchor)
        {
            // Rotation is zeroed before the position is set, so the position applies to the
            // unrotated item and the rotation is then added around the pivot.
            item.Rotation = 0;
            item.LocalPosition = position;
            RotateAroundCenter(item, rotation, centerAnchor);
        }

        public static void ApplyItemTransform(Item item, SketchLayer layer)
        {
            item.Opacity = layer.Opacity;
            // InfluenceRect is preferred over Frame; when both are null, the item keeps its size
            // and rotates around the default centre.
            var frame = layer.InfluenceRect ?? layer.Frame;
            if (frame != null)
            {
                item.Width = frame.Width;
                item.Height = frame.Height;
                // The origin as a fraction of the frame. Origin (10,20) in a frame at (0,0) of
                // size (40,80) gives (0.25,0.25), and the flipped y gives anchor (0.25,0.75).
                var localLayerOrigin = (layer.Origin - frame.Position) / frame.Size;
                // matching anchors on y axis
                item.Anchor = new Vector2(localLayerOrigin.x, 1 - localLayerOrigin.y);

                // Half the layer size as a fraction of the frame, signed by AxisDirection. A layer
                // of (20,40) in a frame of (40,80) gives 0.25 on each axis times that axis's
                // direction, and this is added to the anchor to form the pivot.
                var translatedAnchor = (layer.Size / frame.Size).Multiply(WorkspaceConstants.AxisDirection) / 2;
                var center = item.Anchor + translatedAnchor;
                ApplyItemTransform(item, layer.UnityOrigin, layer.Rotation, center);
            }
            else
            {
                ApplyItemTransform(item, layer.UnityOrigin, layer.Rotation);
            }
        }

        private static string GetSketchResourceFullPath(Workspace workspace, string path)
        {
            return workspace.MediaManager.GetFullPath(path);
        }

    }
}
