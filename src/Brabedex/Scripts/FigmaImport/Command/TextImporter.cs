/*
 * Imports a text node as a text item, copying its characters, font family, rounded size, bold and
 * italic style, horizontal alignment, line spacing and fill. Alignment always uses the upper row,
 * and any other horizontal value leaves the item's default alignment.
 */
using Assets.Brabedex.Scripts.TextWorkspaceItem;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Telriren.UnityUtils.UnityUtils;
using Brabedex.Scripts.FigmaImport.Data.DataObjects;
using Telriren.Utils;
using UnityEngine;

namespace Brabedex.Scripts.FigmaImport.Command
{
    public class TextImporter : FigmaImporterBase
    {
        /// <summary>
        /// Unicode line separator found in the node's characters, converted to a newline.
        /// </summary>
        private const char LineSeparator = '\u2028';

        public TextImporter(ImportFromFigmaCommand command, FigmaImporterBase parent, Node node, Node frame) : base(
            command, parent, node, frame)
        {
        }

        protected override void ApplyTransform()
        {
            ApplyRelativeTransform();
        }

        protected override ItemBase CreateItem()
        {
            var text = TextItem.Instantiate(Command.Workspace, null);
            text.Text = Node.characters.Replace(LineSeparator, '\n');
            text.Font = Node.style.fontFamily;
            // Fractional sizes are rounded, so 13.6 becomes 14.
            text.FontSize = (int) Node.style.fontSize.Round();
            text.FontStyle = FontUtil.GetFontStyle(Node.style.IsBold, Node.style.IsItalic);
            text.AlignByGeometry = false;
            if (Node.style.textAlignHorizontal == FigmaTextAlign.Left)
                text.Align = TextAnchor.UpperLeft;
            else if (Node.style.textAlignHorizontal == FigmaTextAlign.Center)
                text.Align = TextAnchor.UpperCenter;
            else if (Node.style.textAlignHorizontal == FigmaTextAlign.Right)
                text.Align = TextAnchor.UpperRight;

            // Percent becomes a factor: 120 gives 1.2.
            text.LineSpacing = Node.style.lineHeightPercent / 100;
            text.Color = Node.DefaultFill;
            return text;
        }
    }
}
