using UnityEngine;

namespace Brabedex.Scripts.Video
{
	public static class NatCorderCapture
	{
		/// <summary>
		/// Bits per second for a video of that frame size: 6 per pixel (1280x720 gets 5.5 Mbit/s).
		/// </summary>
		public static int GetBitRate(Vector2 size)
		{
			return (int)(size.x * size.y * 6);
		}
	}
}
