using Assets.Telriren.UnityTools.Behaviour;
using UnityEngine;

namespace Assets.Telriren.UnityUtils.UI
{
	/// <summary>
	/// A behaviour on a RectTransform, with visibility and a one-time initialization that can run
	/// before Awake (for example on an inactive object found by its owner).
	/// </summary>
	public class RectTransformBehaviour : BehaviourBase
	{
		private RectTransform _rectTransform;
		private bool _isInitialized;

		public RectTransform RectTransform
		{
			get
			{
				if (_rectTransform == null)
				{
					_rectTransform = transform as RectTransform;
				}
				return _rectTransform;
			}
		}

		/// <summary>
		/// Whether the game object is active itself.
		/// </summary>
		public virtual bool IsVisible
		{
			get { return gameObject.activeSelf; }
			set { gameObject.SetActive(value); }
		}

		/// <summary>
		/// Runs DoInitialize the first time only.
		/// </summary>
		public void Initialize()
		{
			if (_isInitialized)
			{
				return;
			}
			_isInitialized = true;
			DoInitialize();
		}

		protected virtual void DoInitialize()
		{
		}
	}
}
