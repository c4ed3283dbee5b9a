using UnityEngine;

namespace Assets.Telriren.UnityUtils.UI
{
	/// <summary>
	/// Shows one of its children at a time.
	/// </summary>
	public class ViewStack : RectTransformBehaviour
	{
		private GameObject _currentView;

		/// <summary>
		/// The shown child; until one is set, the first active child. Setting a child activates it
		/// and deactivates the others.
		/// </summary>
		public GameObject CurrentView
		{
			get
			{
				if (_currentView != null)
				{
					return _currentView;
				}
				for (var i = 0; i < transform.childCount; i++)
				{
					var child = transform.GetChild(i).gameObject;
					if (child.activeSelf)
					{
						return child;
					}
				}
				return null;
			}
			set
			{
				_currentView = value;
				for (var i = 0; i < transform.childCount; i++)
				{
					var child = transform.GetChild(i).gameObject;
					child.SetActive(child == value);
				}
			}
		}
	}
}
