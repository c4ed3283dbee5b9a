/*
 * Type and text-alignment strings as they appear in Figma's JSON. Node compares its own type and
 * its paints' types with these, so they must match the API's upper-case spelling exactly.
 */
namespace Brabedex.Scripts.FigmaImport.Data.DataObjects
{
    public static class FigmaTypes
    {
        public const string Canvas = "CANVAS";
        public const string Frame = "FRAME";
        public const string Group = "GROUP";
        public const string Rectangle = "RECTANGLE";
        public const string Text = "TEXT";
        public const string Slice = "SLICE";
        public const string Solid = "SOLID";
        public const string DropShadow = "DROP_SHADOW";
    }

    public static class FigmaTextAlign
    {
        public const string Left = "LEFT";
        public const string Center = "CENTER";
        public const string Right = "RIGHT";
    }
}
