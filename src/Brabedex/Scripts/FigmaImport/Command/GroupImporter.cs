/*
 * Imports a group node as a plain rectangle placed relative to its parent importer.
 */
using Assets.Brabedex.Scripts.Constants;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Brabedex.Scripts.FigmaImport.Data.DataObjects;
using Rectangle = Assets.Brabedex.Scripts.WorkspaceItems.Rectangle;

namespace Brabedex.Scripts.FigmaImport.Command
{
    public class GroupImporter : FigmaImporterBase
    {
        public GroupImporter(ImportFromFigmaCommand command, FigmaImporterBase parent, Node node, Node frame) : base(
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
            // The node's fills are not read; every imported group gets this same workspace colour.
            rectangle.Color = WorkspaceConstants.GroupColor;
            return rectangle;
        }
    }
}
