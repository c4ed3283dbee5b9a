/*
 * Formats a float version with three fixed decimals, using BrabedexConstants.VersionFormatInfo for
 * separators.
 */
using Assets.Brabedex.Scripts.Constants;

namespace Brabedex.Scripts.Utils
{
	public static class BrabedexUtil
	{
		public static string VersionToString(float version)
		{
			return version.ToString("0.000", BrabedexConstants.VersionFormatInfo);
		}
	}
}
