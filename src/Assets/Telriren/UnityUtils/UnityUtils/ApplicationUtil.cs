using UnityEngine;

namespace Assets.Telriren.UnityUtils.UnityUtils
{
	public static class ApplicationUtil
	{
		private static bool _isQuitting;

		/// <summary>
		/// Quits the player. Safe to call from Application.quitting: the nested call does nothing.
		/// </summary>
		public static void ForceQuit()
		{
			if (_isQuitting)
			{
				return;
			}
			_isQuitting = true;
			try
			{
				Application.Quit();
			}
			finally
			{
				_isQuitting = false;
			}
		}
	}
}
