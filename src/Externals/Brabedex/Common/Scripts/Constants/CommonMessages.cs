/*
 * Shared text constants; only the cancel text is defined.
 */
namespace Externals.Brabedex.Common.Scripts.Constants
{
	public static class CommonMessages
	{
		public static readonly string Cancel = "Cancel";
	}
}
