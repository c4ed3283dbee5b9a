/*
 * Turns a Figma frame node into an artboard: CreateItem makes a new artboard on the command's
 * symbol, filled with the node's default fill, and ApplyTransform places it at the node's absolute
 * position. The node serves as both node and frame, with no parent importer.
 */
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Brabedex.Scripts.FigmaImport.Data.DataObjects;

namespace Brabedex.Scripts.FigmaImport.Command
{
    /// <summary>
    /// A top-level frame becomes an artboard of the symbol's size where the frame is.
    /// </summary>
    public class ArtboardImporter : FigmaImporterBase
    {
        public ArtboardImporter(ImportFromFigmaCommand command, Node node) : base(command, null, node, node)
        {
        }

        public new Artboard Item => (Artboard) _item;

        protected override void ApplyTransform()
        {
            Item.ArtboardPosition = Node.AbsolutePosition;
        }

        protected override ItemBase CreateItem()
        {
            var artboard = Command.Symbol.CreateArtboard();
            artboard.Color = Node.DefaultFill;
            return artboard;
        }
    }
}
