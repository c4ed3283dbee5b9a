/*
 * Platform flags and the path to the executable inside a macOS app bundle, joined to the current
 * AppDomain's base directory.
 */
using System;
using System.IO;

namespace Assets.Brabedex.Scripts.Constants
{
	public class PlatformSettings
	{
		public static readonly bool IsMultiWindow = true;
		public static readonly string AppFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Brabedex.app/Contents/MacOS/Brabedex");
	}
}
