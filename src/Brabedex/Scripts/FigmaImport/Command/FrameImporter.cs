using Brabedex.Scripts.FigmaImport.Data.DataObjects;

namespace Brabedex.Scripts.FigmaImport.Command
{
    /// <summary>
    /// A frame inside a frame becomes a rectangle, as a rectangle node does.
    /// </summary>
    public class FrameImporter : RectangleImporter
    {
        public FrameImporter(ImportFromFigmaCommand command, FigmaImporterBase parent, Node node, Node frame) : base(
            command, parent, node, frame)
        {
        }
    }
}
