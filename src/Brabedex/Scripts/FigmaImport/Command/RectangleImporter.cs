/*
 * Imports a rectangle node as a workspace rectangle with its fill, corner radius and stroke,
 * placed relative to its parent importer.
 */
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Telriren.UnityUtils.Extensions;
using Brabedex.Scripts.FigmaImport.Data.DataObjects;
using Rectangle = Assets.Brabedex.Scripts.WorkspaceItems.Rectangle;

namespace Brabedex.Scripts.FigmaImport.Command
{
    public class RectangleImporter : FigmaImporterBase
    {
        public RectangleImporter(ImportFromFigmaCommand command, FigmaImporterBase parent, Node node, Node frame) : base(
            command, parent, node, frame)
        {
        }

        protected override void ApplyTransform()
        {
            ApplyRelativeTransform();
        }

        protected override ItemBase CreateItem()
        {
            var rectangle = Rectangle.Instantiate(Command.Workspace, null);
            rectangle.Color = Node.DefaultFill;
            rectangle.Radius = Node.cornerRadius;
            ApplyStroke(rectangle);
            // When the node has a shadow effect, only the first effect is read: its radius becomes
            // the blur, its offset the shadow X and Y, and its colour the shadow colour.
            if (Node.IsShadowEffect())
            {
                var effect = Node.effects.First();
                rectangle.IsShadowEnabled = true;
                rectangle.ShadowBlur = effect.radius;
                rectangle.ShadowX = effect.offset.x;
                rectangle.ShadowY = effect.offset.y;
                rectangle.ShadowColor = effect.color;
            }

            return rectangle;
        }
    }
}
