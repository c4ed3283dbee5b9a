using System;
using UnityEngine;

namespace Telriren.Util.Schedule
{
	/// <summary>
	/// Calls an action once, after a delay counted in frame time while enabled. Firing disables
	/// it; Reset starts the count again.
	/// </summary>
	public class OneActionScheduler
	{
		private readonly Action _action;
		private readonly float _delay;
		private float _time;

		public bool Enabled { get; set; }

		public OneActionScheduler(Action action, float delaySeconds)
		{
			_action = action;
			_delay = delaySeconds;
		}

		public void Reset()
		{
			_time = 0;
		}

		public void UpdateWithDeltaTime()
		{
			if (!Enabled)
			{
				return;
			}
			_time += Time.deltaTime;
			if (_time >= _delay)
			{
				Enabled = false;
				_action();
			}
		}
	}
}
