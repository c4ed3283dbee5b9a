using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in is one world per process, as Unity is: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Brabedex.Tests
{
	/// <summary>
	/// Base of tests that run the player loop: each starts from an empty world and keeps the log.
	/// </summary>
	public abstract class PlayerTest : IDisposable
	{
		protected readonly List<string> Log = new List<string>();
		protected readonly List<string> Errors = new List<string>();

		protected PlayerTest()
		{
			PlayerLoop.Reset();
			Application.logMessageReceivedThreaded += OnLog;
		}

		private void OnLog(string condition, string stackTrace, LogType type)
		{
			lock (Log)
			{
				Log.Add(condition);
				if (type == LogType.Error || type == LogType.Exception || type == LogType.Assert)
					Errors.Add(condition + "\n" + stackTrace);
			}
		}

		public virtual void Dispose()
		{
			Application.logMessageReceivedThreaded -= OnLog;
			PlayerLoop.Reset();
		}
	}
}
