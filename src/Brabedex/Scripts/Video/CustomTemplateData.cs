/*
 * Template data named "Custom" whose Folder is the given path itself.
 */
namespace Brabedex.Scripts.Video
{
	public class CustomTemplateData : TemplateData
	{
		public CustomTemplateData(string path) : base ( "Custom", path )
		{
		}
		
		public override string Folder
		{
			get { return Path; }
		}
	}
}
