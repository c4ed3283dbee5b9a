/*
 * Imports a rasterized node as a rectangle that shows the image exported for it. The rectangle
 * takes the resource matching the node id, and mask nodes get the mask colour. The transform
 * starts absolute, then the item is resized to the image size divided by the import scale factor
 * and recentred in the node's bounding box.
 */
using Assets.Brabedex.Scripts.Constants;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Telriren.UnityUtils.Extensions;
using Assets.Telriren.UnityUtils.UnityExtensions;
using Brabedex.Scripts.FigmaImport.Data.DataObjects;
using Rectangle = Assets.Brabedex.Scripts.WorkspaceItems.Rectangle;

namespace Brabedex.Scripts.FigmaImport.Command
{
    public class GraphicsImporter : FigmaImporterBase
    {
        public GraphicsImporter(ImportFromFigmaCommand command, FigmaImporterBase parent, Node node, Node frame) :
            base(command, parent, node, frame)
        {
        }

        protected override void ApplyTransform()
        {
            ApplyAbsoluteTransform();

            var media = Item.Media;
            if (media != null)
            {
                Item.Width = media.Size.x / Command.ScaleFactor;
                Item.Height = media.Size.y / Command.ScaleFactor;

                // Example: bounding box 100 wide, image 240 at scale 2 gives width 120 and an x
                // offset of (100 - 120) / 2 = -10 before the axis direction applies, centring the
                // image over the node.
                var offset =
                    (Node.absoluteBoundingBox.Size - media.Size / Command.ScaleFactor).Multiply(WorkspaceConstants
                        .AxisDirection) / 2;

                Item.PositionInArtboard =
                    Node.AbsolutePosition - Frame.Position + offset;
            }
        }

        protected override ItemBase CreateItem()
        {
            var rectangle = Rectangle.Instantiate(Command.Workspace, null);
            var resource = Command.Resources.TryGetValue(Node.id);
            if (resource != null)
                rectangle.SetMedia(resource.ResourceFileName);
            if (Node.isMask)
                rectangle.Color = WorkspaceConstants.MaskColor;
            return rectangle;
        }
    }
}
