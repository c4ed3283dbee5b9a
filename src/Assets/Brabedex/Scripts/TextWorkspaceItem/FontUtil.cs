/*
 * Maps the bold and italic flags to Unity's FontStyle: both set give BoldAndItalic, and neither
 * gives Normal.
 */
using UnityEngine;

namespace Assets.Brabedex.Scripts.TextWorkspaceItem
{
	public static class FontUtil
	{
		public static FontStyle GetFontStyle(bool isBold, bool isItalic)
		{
			if (isBold)
			{
				return isItalic ? FontStyle.BoldAndItalic : FontStyle.Bold;
			}
			return isItalic ? FontStyle.Italic : FontStyle.Normal;
		}
	}
}
