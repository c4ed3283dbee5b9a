using UnityEngine;

namespace Assets.Telriren.UnityUtils.UI
{
	/// <summary>
	/// Shows one of its children at a time.
	/// </summary>
	public class ViewStack : RectTransformBehaviour
	{
		/// <summary>
		/// Activates the given child and deactivates the others.
		/// </summary>
		public GameObject CurrentView
		{
			set
			{
				for (var i = 0; i < transform.childCount; i++)
				{
					var child = transform.GetChild(i).gameObject;
					child.SetActive(child == value);
				}
			}
		}
	}
}
