using System.Collections.Generic;
using Assets.Brabedex.Scripts.Constants;
using UnityEngine;

namespace Assets.Brabedex.Scripts.TextWorkspaceItem
{
	/// <summary>
	/// OS fonts by name, created once each; a name not installed draws with the default font.
	/// </summary>
	public static class FontManager
	{
		private static readonly Dictionary<string, Font> Fonts = new Dictionary<string, Font>();

		public static Font GetFont(string name, int fontSize)
		{
			if (string.IsNullOrEmpty(name))
			{
				name = WorkspaceConstants.DefaultFont;
			}
			if (!Fonts.TryGetValue(name, out var font) || font == null)
			{
				Fonts[name] = font = Font.CreateDynamicFontFromOSFont(new[] {name, WorkspaceConstants.DefaultFont}, fontSize);
			}
			return font;
		}
	}
}
