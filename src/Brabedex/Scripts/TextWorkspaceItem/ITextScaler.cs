using UnityEngine;

namespace Brabedex.Scripts.TextWorkspaceItem
{
	/// <summary>
	/// Sets the font size a text item is laid out at, and measures its text at that size.
	/// </summary>
	public interface ITextScaler
	{
		int BaseFontSize { get; set; }
		void RefreshSize();
		Vector2 GetTextSize();
	}
}
