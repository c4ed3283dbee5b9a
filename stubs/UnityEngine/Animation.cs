// Stand-in for Unity's Mecanim animator: plays one state (a clip of its controller, by name) on layer 0 and advances its
// time each frame, calling the controller's state machine behaviours; no transitions, nothing is animated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length = 1;
	}

	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips = new AnimationClip[0];

		/// <summary>Stand-in only: the state machine behaviours every state of this controller has.</summary>
		public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
	}

	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public struct AnimatorStateInfo
	{
		internal string _name;

		public float normalizedTime { get; internal set; }
		public float length { get; internal set; }

		public bool IsName(string name) => _name != null && _name == name;
	}

	public struct AnimatorClipInfo
	{
		public AnimationClip clip { get; internal set; }
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;

		private string _state;
		private AnimationClip _clip;
		private float _time;

		private List<StateMachineBehaviour> Behaviours => runtimeAnimatorController != null ? runtimeAnimatorController.behaviours : new List<StateMachineBehaviour>();

		public T GetBehaviour<T>() where T : StateMachineBehaviour => Behaviours.Find(b => b is T) as T;

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			var length = _clip != null ? _clip.length : 0;
			return new AnimatorStateInfo { _name = _state, length = length, normalizedTime = length > 0 ? _time / length : 0 };
		}

		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) =>
			_clip != null ? new[] { new AnimatorClipInfo { clip = _clip } } : new AnimatorClipInfo[0];

		public AnimatorClipInfo[] GetNextAnimatorClipInfo(int layerIndex) => new AnimatorClipInfo[0];

		/// <summary>Leaves the current state and enters stateName; its clip is the controller's clip of that name, if any.</summary>
		public void Play(string stateName, int layer = -1, float normalizedTime = 0)
		{
			_state = stateName;
			_clip = runtimeAnimatorController == null ? null : Array.Find(runtimeAnimatorController.animationClips, c => c != null && c.name == stateName);
			_time = normalizedTime * (_clip != null ? _clip.length : 0);
			var info = GetCurrentAnimatorStateInfo(0);
			foreach (var behaviour in Behaviours.ToArray())
				behaviour.OnStateEnter(this, info, 0);
		}

		private void Update()
		{
			if (_state != null)
				_time += Time.deltaTime;
		}
	}
}
