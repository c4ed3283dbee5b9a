using UnityEngine;

namespace Assets.Telriren.UnityUtils.UI.Utils
{
	/// <summary>
	/// With Fit on, keeps its rect scaled uniformly to fit the parent's rect and centred in it.
	/// </summary>
	public class FitCoordsProcessor : RectTransformBehaviour
	{
		private bool _fit;

		public bool Fit
		{
			set
			{
				_fit = value;
				Refresh();
			}
		}

		private void OnRectTransformDimensionsChange()
		{
			Refresh();
		}

		private void Refresh()
		{
			var size = RectTransform.rect.size;
			if (!_fit || size.x <= 0 || size.y <= 0)
				return;
			var parentRect = ((RectTransform)transform.parent).rect;
			var scale = Mathf.Min(parentRect.width / size.x, parentRect.height / size.y);
			transform.localScale = new Vector3(scale, scale, 1);
			transform.localPosition = parentRect.center - RectTransform.rect.center * scale;
		}
	}
}
