using System;

namespace Telriren2D.Effects.Tweening
{
	/// <summary>
	/// A value of a tween target that a tween can read, write and interpolate.
	/// </summary>
	public class TweenProperty<T>
	{
		private readonly Func<object, T> _get;
		private readonly Action<object, T> _set;
		private readonly Func<T, T, float, T> _interpolate;

		/// <param name="interpolate">The value at a progress from 0 (from) to 1 (to); eased progress may
		/// leave that range.</param>
		public TweenProperty(Func<object, T> get, Action<object, T> set, Func<T, T, float, T> interpolate)
		{
			_get = get;
			_set = set;
			_interpolate = interpolate;
		}

		public T Get(object target)
		{
			return _get(target);
		}

		public void Set(object target, T value)
		{
			_set(target, value);
		}

		public T Interpolate(T from, T to, float progress)
		{
			return _interpolate(from, to, progress);
		}
	}
}
