using System;
using System.Threading.Tasks;
using Assets.Telriren.UnityUtils.Architecture;
using UnityEngine;
using Utils;

namespace Assets.Telriren.UnityUtils.Threading
{
	public static class TaskUtil
	{
		/// <summary>
		/// Absorbs the rounding of summed frame times, so 6 frames of 1/60 s make 0.1 s.
		/// </summary>
		private const float TimeTolerance = 0.0001f;

		/// <summary>
		/// Completes in the first frame at least `seconds` of game time later. It is canceled when
		/// the host is destroyed first.
		/// </summary>
		public static async Task Wait(MonoBehaviour host, float seconds)
		{
			var end = Time.time + seconds;
			while (Time.time + TimeTolerance < end)
			{
				await SelfCreatingSingleton<NextFrameCaller>.Instance.NextFrame();
				if (host == null)
				{
					throw new OperationCanceledException();
				}
			}
		}
	}
}
