namespace Assets.Brabedex.Scripts.Constants
{
	/// <summary>
	/// Switches for testing; shipping values keep the test features off.
	/// </summary>
	public class DebugConstants
	{
		/// <summary>
		/// true if the preview feature is enabled, is not finished yet
		/// </summary>
		public static readonly bool IsPreviewEnabled = true;
		public static readonly bool IsDebugFileContents = false;

		/// <summary>
		/// Null means no test video is used.
		/// </summary>
		public const string TestVideoPath = null;

		public static readonly bool TestUpdateDialog = false;
		/// <summary>
		/// if you want to turn off auto-updating process
		/// </summary>
		public static bool IsUpdatesEnabled = true;
		/// <summary>
		/// Null means no DPI override is applied.
		/// </summary>
		public static readonly float? DebugDPIMult = null;
		/// <summary>
		/// Null means no substituted command line.
		/// </summary>
		public static readonly string[] CommandLineArguments = null;
		/// <summary>
		/// test a brabedex file in MirrorPlatform
		/// </summary>
		public static readonly string MirrorStartupFile = null;
		/// <summary>
		/// option for testing reporter in localhost or AWS development ENV
		/// </summary>
		public static readonly bool IsReporterEnabled = false;
		/// <summary>
		/// Not finished yet, in symbol creation preview is displayed, not used at the moment 
		/// </summary>
		public static readonly bool UseSymbolPreviews = false;
		/// <summary>
		/// option for testing network connection dialog in MirrorPlatform
		/// </summary>
		public static readonly bool DisplayNetworkHUD = false;
		/// <summary>
		/// test option for displaying a watermark in the editor
		/// </summary>
		public static readonly bool IsWatermarkVisible = false;
		/// <summary>
		/// test option for Adobe XD data importing
		/// </summary>
		public static readonly bool IsAdobeXDImportEnabled = false;
		/// <summary>
		/// Just for testing Sketch imports from your computer
		/// </summary>
		public static string SketchImportFolder = "D:\\Mega\\ValvaRen\\Brabedex\\SketchExport";
		/// <summary>
		/// test Figma URL for importing, changes every time IP changes
		/// </summary>
		public static string FigmaUrl = null;
		/// <summary>
		/// similar to IsWatermarkVisible, outlines a text field with a red border
		/// </summary>
		public static bool DebugTextRasterization = false;
		/// <summary>
		/// Kept apart from SketchImportFolder, which only gives the test path.
		/// </summary>
		public static readonly bool IsTestingSketchImport = false;
	}
}
