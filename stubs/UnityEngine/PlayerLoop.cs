// Stand-in for Unity's player loop: frames (Start, Update, LateUpdate, deferred Destroy), message dispatch by reflection,
// and the main-thread SynchronizationContext that runs await continuations in the next frame.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>Unity messages (Awake, Update, OnDestroy...): methods found by name on the type hierarchy, any visibility.</summary>
	internal static class Messages
	{
		private static readonly Dictionary<(Type, string, int), MethodInfo> _methods = new Dictionary<(Type, string, int), MethodInfo>();

		private static MethodInfo Find(Type type, string name, int argCount)
		{
			lock (_methods)
			{
				if (_methods.TryGetValue((type, name, argCount), out var method))
				{
					return method;
				}
				for (var t = type; method == null && t != null && t != typeof(Behaviour); t = t.BaseType)
				{
					foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethodDefinition)
						{
							method = m;
							break;
						}
					}
				}
				return _methods[(type, name, argCount)] = method;
			}
		}

		/// <summary>Calls the message on one component; an exception is logged, not thrown.</summary>
		public static void Send(Component c, string name, params object[] args)
		{
			var method = Find(c.GetType(), name, args.Length);
			if (method == null)
			{
				return;
			}
			try
			{
				method.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
		}

		/// <summary>Calls the message on every awoken behaviour (enabled or not) of an object active in a scene.</summary>
		public static void SendToObject(GameObject go, string name, params object[] args)
		{
			if (go == null || !go._live)
			{
				return;
			}
			foreach (var c in go.Components.ToArray())
			{
				if (c is Behaviour b && b._awakeCalled && Object.IsAlive(b))
				{
					Send(b, name, args);
				}
			}
		}
	}

	public static class PlayerLoop
	{
		private sealed class MainThreadContext : SynchronizationContext
		{
			private readonly object _lock = new object();
			private List<(SendOrPostCallback, object)> _queue = new List<(SendOrPostCallback, object)>();

			public override void Post(SendOrPostCallback d, object state)
			{
				lock (_lock)
				{
					_queue.Add((d, state));
				}
			}

			public override void Send(SendOrPostCallback d, object state)
			{
				if (IsMainThread)
				{
					d(state);
					return;
				}
				using (var done = new ManualResetEventSlim())
				{
					Post(s => { d(s); done.Set(); }, state);
					done.Wait();
				}
			}

			public override SynchronizationContext CreateCopy() => this;

			public void RunPosted()
			{
				List<(SendOrPostCallback, object)> posted;
				lock (_lock)
				{
					posted = _queue;
					_queue = new List<(SendOrPostCallback, object)>();
				}
				foreach (var (callback, state) in posted)
				{
					try
					{
						callback(state);
					}
					catch (Exception e)
					{
						Debug.LogException(e);
					}
				}
			}

			public bool HasPosted
			{
				get
				{
					lock (_lock)
					{
						return _queue.Count > 0;
					}
				}
			}

			public void Clear()
			{
				lock (_lock)
				{
					_queue.Clear();
				}
			}
		}

		private static readonly MainThreadContext _context = new MainThreadContext();
		private static Thread _mainThread;
		private static readonly List<Behaviour> _behaviours = new List<Behaviour>();
		private static readonly List<(Object, float)> _pendingDestroy = new List<(Object, float)>();

		public static bool QuitRequested { get; internal set; }

		public static bool IsMainThread => _mainThread == Thread.CurrentThread;

		/// <summary>Makes the calling thread the main thread and installs the main-thread SynchronizationContext on it.</summary>
		public static void Install()
		{
			_mainThread = Thread.CurrentThread;
			if (SynchronizationContext.Current != _context)
			{
				SynchronizationContext.SetSynchronizationContext(_context);
			}
		}

		internal static void Register(Behaviour b) => _behaviours.Add(b);

		internal static void Unregister(Behaviour b) => _behaviours.Remove(b);

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			if (!_pendingDestroy.Exists(p => ReferenceEquals(p.Item1, obj)))
			{
				_pendingDestroy.Add((obj, delay > 0 ? Time.time + delay : float.MinValue));
			}
		}

		public static void RunFrame(float deltaTime = 1f / 60)
		{
			Install();
			Time.Advance(deltaTime);
			Input.BeginFrame();
			_context.RunPosted();
			var behaviours = _behaviours.ToArray();
			foreach (var b in behaviours)
			{
				if (!b._startCalled && b._enableCalled && !b._destroyed)
				{
					b._startCalled = true;
					Messages.Send(b, "Start");
				}
			}
			// No FixedUpdate is sent in the frame, unlike Unity, which runs it at fixed time steps
			// before Update.
			foreach (var b in behaviours)
			{
				if (b._startCalled && b._enableCalled && !b._destroyed)
				{
					Messages.Send(b, "Update");
				}
			}
			foreach (var b in behaviours)
			{
				if (b._startCalled && b._enableCalled && !b._destroyed)
				{
					Messages.Send(b, "LateUpdate");
				}
			}
			var due = _pendingDestroy.FindAll(p => p.Item2 <= Time.time);
			_pendingDestroy.RemoveAll(p => p.Item2 <= Time.time);
			foreach (var (obj, _) in due)
			{
				Object.DestroyImmediate(obj);
			}
		}

		public static void RunFrames(int count, float deltaTime = 1f / 60)
		{
			for (var i = 0; i < count; i++)
			{
				RunFrame(deltaTime);
			}
		}

		public static bool RunUntil(Func<bool> done, int maxFrames = 10000)
		{
			Install();
			for (var i = 0; !done(); i++)
			{
				if (i >= maxFrames)
				{
					return false;
				}
				RunFrame();
			}
			return true;
		}

		public static T Wait<T>(Task<T> task, int maxFrames = 10000)
		{
			Wait((Task)task, maxFrames);
			return task.Result;
		}

		/// <summary>Runs frames until the task is done; a frame with nothing posted first waits up to 1 ms for the task.</summary>
		public static void Wait(Task task, int maxFrames = 10000)
		{
			if (!RunUntil(() => task.IsCompleted || (!_context.HasPosted && ((IAsyncResult)task).AsyncWaitHandle.WaitOne(1)), maxFrames))
			{
				throw new TimeoutException("The task did not finish in " + maxFrames + " frames.");
			}
			task.GetAwaiter().GetResult();
		}

		public static void SendApplicationFocus(bool focus)
		{
			Install();
			foreach (var b in _behaviours.ToArray())
			{
				if (!b._destroyed && b._gameObject._live)
				{
					Messages.Send(b, "OnApplicationFocus", focus);
				}
			}
		}

		/// <summary>Destroys every object at once and resets time, input, the quit state, scenes and loaded resources.</summary>
		public static void Reset()
		{
			Install();
			foreach (var root in SceneManager.AllRoots())
			{
				Object.DestroyImmediate(root);
			}
			_behaviours.Clear();
			_pendingDestroy.Clear();
			_context.Clear();
			QuitRequested = false;
			Time.ResetState();
			Input.ResetState();
			Application.ResetState();
			SceneManager.ResetState();
			Resources.ClearCache();
		}
	}
}
