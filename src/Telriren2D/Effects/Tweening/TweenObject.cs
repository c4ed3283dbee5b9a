using System;
using System.Collections.Generic;

namespace Telriren2D.Effects.Tweening
{
	/// <summary>
	/// One timed animation of a target: the values it tweens, its easing, and the values set when
	/// it ends. Made by Tweener.Start or Tweener.RepeatForever.
	/// </summary>
	public class TweenObject
	{
		private readonly List<ITweenValue> _values = new List<ITweenValue>();
		private readonly List<Action<object>> _after = new List<Action<object>>();
		private readonly float _time;
		private readonly bool _repeat;
		private Func<float, float> _easing;
		private float _elapsed;
		private bool _isStarted;

		public int? Tag { get; }
		public object Target { get; }
		public bool IsFinished { get; private set; }

		internal TweenObject(float time, int? tag, object target, bool repeat)
		{
			_time = time;
			Tag = tag;
			Target = target;
			_repeat = repeat;
		}

		/// <summary>
		/// Tweens the property from its value at the start to value, with this easing or else the
		/// one given by Ease.
		/// </summary>
		public TweenObject Tween<T>(TweenProperty<T> property, T value, Func<float, float> easing = null)
		{
			_values.Add(new TweenValue<T>(property, value, easing));
			return this;
		}

		/// <summary>
		/// The easing of the tweens that have none of their own; linear by default.
		/// </summary>
		public TweenObject Ease(Func<float, float> easing)
		{
			_easing = easing;
			return this;
		}

		/// <summary>
		/// Sets the property to value when the tween ends (at the end of each period, repeating).
		/// </summary>
		public TweenObject SetAfter<T>(TweenProperty<T> property, T value)
		{
			_after.Add(target => property.Set(target, value));
			return this;
		}

		internal void Update(float deltaTime)
		{
			if (!_isStarted)
			{
				_isStarted = true;
				foreach (var value in _values)
				{
					value.Begin(Target);
				}
			}

			_elapsed += deltaTime;
			var progress = _time > 0 ? Math.Min(_elapsed / _time, 1) : 1;
			foreach (var value in _values)
			{
				value.Apply(Target, progress, _easing);
			}

			if (progress < 1)
			{
				return;
			}
			foreach (var after in _after)
			{
				after(Target);
			}
			if (_repeat)
			{
				_elapsed = 0;
				_isStarted = false;
			}
			else
			{
				IsFinished = true;
			}
		}

		private interface ITweenValue
		{
			void Begin(object target);
			void Apply(object target, float progress, Func<float, float> easing);
		}

		private class TweenValue<T> : ITweenValue
		{
			private readonly TweenProperty<T> _property;
			private readonly T _to;
			private readonly Func<float, float> _easing;
			private T _from;

			public TweenValue(TweenProperty<T> property, T to, Func<float, float> easing)
			{
				_property = property;
				_to = to;
				_easing = easing;
			}

			public void Begin(object target)
			{
				_from = _property.Get(target);
			}

			public void Apply(object target, float progress, Func<float, float> easing)
			{
				var ease = _easing ?? easing;
				var eased = ease != null && progress < 1 ? ease(progress) : progress;
				_property.Set(target, _property.Interpolate(_from, _to, eased));
			}
		}
	}
}
