using System.Linq;
using Assets.Brabedex.Scripts.UI;
using Assets.Telriren.UnityUtils.UI;
using Assets.Telriren.UnityUtils.UnityExtensions;
using UnityEngine;

namespace Brabedex.Scripts.WorkspaceParts
{
	/// <summary>
	/// The view of the document: Content holds the symbols' artboards, moved and zoomed about the
	/// view's centre.
	/// </summary>
	public class ScrollableContainer : RectTransformBehaviour
	{
		[SerializeField] private RectTransform _content;

		public RectTransform Content => _content;

		public Vector2 ContentPosition
		{
			get { return _content.anchoredPosition; }
			set { _content.anchoredPosition = value; }
		}

		public float Zoom
		{
			get { return _content.localScale.x; }
			set { _content.localScale = new Vector3(value, value, 1); }
		}

		/// <summary>
		/// Zooms (up to 100 %) and moves so every shown artboard is in view.
		/// </summary>
		public void FitToScreen()
		{
			var bounds = _content.GetComponentsInChildren<Artboard>().Select(a => a.RectTransform.GetBoundsIn(_content)).ToList();
			if (bounds.Count == 0)
			{
				return;
			}
			var min = bounds.Select(b => b.min).Aggregate(Vector2.Min);
			var max = bounds.Select(b => b.max).Aggregate(Vector2.Max);
			var size = Vector2.Max(max - min, Vector2.one);
			var view = RectTransform.rect.size;
			Zoom = Mathf.Min(1, view.Divide(size).MinXY());
			ContentPosition = -(min + max) / 2 * Zoom;
		}

		public bool IsOnScreen(RectTransform target)
		{
			var view = RectTransform.rect;
			var bounds = target.GetBoundsIn(RectTransform);
			return bounds.xMax >= view.xMin && bounds.xMin <= view.xMax && bounds.yMax >= view.yMin && bounds.yMin <= view.yMax;
		}
	}
}
