using System;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace Assets.Telriren.UnityUtils.Threading
{
	/// <summary>
	/// Runs code on the main thread: at once when called there, otherwise queued for the player
	/// loop through the main thread's SynchronizationContext, which Initialize takes.
	/// </summary>
	public static class MainThread
	{
		private static SynchronizationContext _context;

		public static bool IsMainThread
		{
			get { return PlayerLoop.IsMainThread; }
		}

		/// <summary>
		/// Takes the main thread's context when called on the main thread (BehaviourBase.Awake
		/// calls it); elsewhere it does nothing.
		/// </summary>
		public static void Initialize()
		{
			if (IsMainThread)
			{
				_context = SynchronizationContext.Current;
			}
		}

		public static void Execute(Action action)
		{
			if (IsMainThread)
			{
				_context = SynchronizationContext.Current;
				action();
				return;
			}
			var context = _context;
			if (context == null)
			{
				throw new InvalidOperationException("The main thread has not been seen yet");
			}
			context.Post(state => ((Action) state)(), action);
		}

		/// <summary>
		/// The result of func run on the main thread; its exception faults the task.
		/// </summary>
		public static Task<T> ExecuteTask<T>(Func<T> func)
		{
			var completion = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
			Execute(() =>
			{
				try
				{
					completion.SetResult(func());
				}
				catch (Exception e)
				{
					completion.SetException(e);
				}
			});
			return completion.Task;
		}
	}
}
