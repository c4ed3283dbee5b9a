using UnityEngine.UI;

namespace Brabedex.Scripts.TextWorkspaceItem
{
	/// <summary>
	/// A text drawn at fontSize inside a parent scaled by BaseFontSize / fontSize, so it takes the
	/// room of BaseFontSize.
	/// </summary>
	public class ScalableText : Text
	{
		public int BaseFontSize { get; set; }
	}
}
