using System.Collections.Generic;
using UnityEngine;

namespace Telriren2D.Effects.Tweening
{
	/// <summary>
	/// Runs tweens on a target, advanced by UpdateWithDeltaTime from its owner's Update. A tween
	/// may name another target, and a tag that Stop(tag) acts on, so tags work as channels.
	/// </summary>
	public class Tweener
	{
		private readonly Component _target;
		private readonly List<TweenObject> _tweens = new List<TweenObject>();

		public Tweener(Component target)
		{
			_target = target;
		}

		/// <summary>
		/// A tween lasting time seconds; a null target means the tweener's own.
		/// </summary>
		public TweenObject Start(float time, int? tag = null, object target = null)
		{
			return Add(new TweenObject(time, tag, target ?? _target, false));
		}

		public TweenObject Start(float time, object target)
		{
			return Start(time, null, target);
		}

		/// <summary>
		/// A tween that starts over every period seconds until stopped.
		/// </summary>
		public TweenObject RepeatForever(float period, int? tag, object target)
		{
			return Add(new TweenObject(period, tag, target ?? _target, true));
		}

		/// <summary>
		/// Stops every tween where it is; their SetAfter values are not applied.
		/// </summary>
		public void Stop()
		{
			_tweens.Clear();
		}

		/// <summary>
		/// Stops the tweens with this tag where they are.
		/// </summary>
		public void Stop(int tag)
		{
			_tweens.RemoveAll(tween => tween.Tag == tag);
		}

		public void UpdateWithDeltaTime()
		{
			foreach (var tween in _tweens.ToArray())
			{
				if (_tweens.Contains(tween))
				{
					tween.Update(Time.deltaTime);
				}
			}
			_tweens.RemoveAll(tween => tween.IsFinished);
		}

		private TweenObject Add(TweenObject tween)
		{
			_tweens.Add(tween);
			return tween;
		}
	}
}
