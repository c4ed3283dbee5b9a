/*
 * Holds app-wide fixed values: the build version as text and as a number, store and web addresses,
 * the target frame rate, the minimum window size, scene names, and video and DPI limits. The
 * numeric version is parsed once, when the class is first used, with a fixed '.' decimal
 * separator.
 */
using System;
using System.Globalization;
using UnityEngine;
using Assets.Brabedex.Scripts.Building;

namespace Assets.Brabedex.Scripts.Constants
{
	public static class BrabedexConstants
	{
		public static string VersionString { get { return Application.version; } }
		
		private static float GetVersion()
		{
		    // Parses with the '.' separator from VersionFormatInfo, so a version such as "1.25"
		    // gives 1.25f whatever the machine's culture. Only the separator matters when parsing;
		    // NumberDecimalDigits affects only formatting.
		    return float.Parse(Application.version, VersionFormatInfo);
		}
        
		public static readonly NumberFormatInfo VersionFormatInfo = new NumberFormatInfo()
		{
		    NumberDecimalSeparator = ".",
		    NumberDecimalDigits = 3
		};
		/// <summary>
		/// Static initializers run in textual order, so this line must stay below
		/// VersionFormatInfo. If it moved above, GetVersion would pass a null provider and parse
		/// with the current culture instead.
		/// </summary>
		public static readonly float Version = GetVersion();

		public const string AndroidMirrorURL = "https://play.google.com/store/apps/details?id=com.example.app";
		public const string IOSMirrorURL = "https://itunes.apple.com/app/example/id0000000000";

		public static readonly int TargetFramerate = 60;
		public static readonly Vector2 MinWindowSize = new Vector2(1024, 600);
		public static readonly string FeedbackUrl = "http://product.example/support/";
		public static readonly string TutorialsUrl = "http://product.example/tutorials/";
		public static readonly string FacebookUrl = "https://www.facebook.com/exampleapp/";

		public static readonly string MainScene = "Main";
		public static readonly string MainStartupScene = "MainStartup";

		public static readonly int MaxVideoResolution = 1280;
		public static readonly int DefaultDPI = 128;

		public static readonly string SystemIdValue = SystemId.Standard.ToString();
	}
}
