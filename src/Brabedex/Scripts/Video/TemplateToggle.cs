/*
 * Toggle that holds a TemplateData and shows its name in the label whenever Data is set.
 */
using Assets.Brabedex.Scripts.Texts;
using Assets.Telriren.UnityUtils.UI;

namespace Brabedex.Scripts.Video
{
	public class TemplateToggle : ToggleParts
	{
		private TemplateData _data;
		public TemplateData Data
		{
			get
			{
				return _data;
			}
			set
			{
				_data = value;
				Label.text = _data.Name;
			}
		}
	}
}
