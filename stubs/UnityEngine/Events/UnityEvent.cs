// Stand-in for Unity's UnityEvent family: runtime listeners only (no persistent calls); a cloned object gets an empty listener list.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public abstract class UnityEventBase
	{
		[NonSerialized]
		private List<Delegate> _calls;

		protected void Add(Delegate call)
		{
			(_calls ??= new List<Delegate>()).Add(call);
		}

		public void RemoveAllListeners()
		{
			_calls?.Clear();
		}

		// A copy, so listeners may add or remove listeners while the event runs.
		protected Delegate[] Calls => _calls == null ? Array.Empty<Delegate>() : _calls.ToArray();
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) => Add(call);

		public void Invoke()
		{
			foreach (UnityAction call in Calls)
				call();
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) => Add(call);

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in Calls)
				call(arg0);
		}
	}
}
