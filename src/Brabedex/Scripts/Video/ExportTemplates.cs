/*
 * Built-in export templates in display order; the first entry becomes the default selection, and
 * Blank's null path lets the dialog save the source video directly.
 */
namespace Brabedex.Scripts.Video
{
	public static class ExportTemplates
	{
		public static readonly TemplateData[] Templates =
		{
			new TemplateData("Blank", null),
			new TemplateData("IPhone X", "IPhoneX"),
			new TemplateData("IPhone X Persp.", "IPhoneXPerspective"), 
			new TemplateData("Samsung S9", "SamsungS9"), 
			new TemplateData("Samsung S9 Persp.", "SamsungS9Perspective"),
			new TemplateData("16x9", "16x9"),
			new TemplateData("16x9 Perspective", "16x9Perspective"),
		};
	}
}
