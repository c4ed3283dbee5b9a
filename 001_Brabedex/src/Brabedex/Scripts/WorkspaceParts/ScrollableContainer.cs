using System.Linq;
using Assets.Brabedex.Scripts.UI;
using Assets.Telriren.UnityUtils.UI;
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
			var corners = _content.GetComponentsInChildren<Artboard>()
				.SelectMany(GetWorldCorners)
				.Select(p => (Vector2) _content.InverseTransformPoint(p))
				.ToList();
			if (corners.Count == 0)
			{
				return;
			}
			var min = corners.Aggregate(Vector2.Min);
			var max = corners.Aggregate(Vector2.Max);
			var size = Vector2.Max(max - min, Vector2.one);
			var view = RectTransform.rect.size;
			Zoom = Mathf.Min(1, Mathf.Min(view.x / size.x, view.y / size.y));
			ContentPosition = -(min + max) / 2 * Zoom;
		}

		public bool IsOnScreen(RectTransform target)
		{
			var view = GetWorldCorners(RectTransform);
			var corners = GetWorldCorners(target);
			return corners.Max(p => p.x) >= view.Min(p => p.x) && corners.Min(p => p.x) <= view.Max(p => p.x)
				&& corners.Max(p => p.y) >= view.Min(p => p.y) && corners.Min(p => p.y) <= view.Max(p => p.y);
		}

		private static Vector3[] GetWorldCorners(Component component)
		{
			var corners = new Vector3[4];
			((RectTransform) component.transform).GetWorldCorners(corners);
			return corners;
		}
	}
}
