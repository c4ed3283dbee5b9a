/*
 * Holds the fixed strings the Sketch import combines: the sketchtool executable location and its
 * run arguments, the plugin path below streaming assets, the progress file name polled by the
 * progress view, and the import folder name.
 */
namespace Brabedex.Scripts.SketchImport
{
    public static class SketchConstants
    {
        /// <summary>
        /// An absolute path inside the macOS application bundle; SketchImport checks that it exists
        /// before running anything.
        /// </summary>
        public static readonly string SketchtoolPath = "/Applications/Sketch.app/Contents/Resources/sketchtool/bin/sketchtool";
        public static readonly string RunCommand = "run";
        public static readonly string WithoutActivating = "--without-activating";
        public static readonly string SketchPluginPath = "SketchIntegration/BrabedexExport.sketchplugin";
        public static readonly string SketchCommandName = "export";
        public static readonly string ProgressFile = "progress.data";
        public static readonly string SketchImportFolder = "SketchImport";
    }
}
