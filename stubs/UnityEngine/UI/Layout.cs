// Stand-in for Unity's Mask, RectMask2D, LayoutElement, ContentSizeFitter, VerticalLayoutGroup and ScrollRect. Masks
// clip raycasts to their rect (GraphicRaycaster); a ContentSizeFitter sizes its rect to the preferred size (a
// LayoutElement's preferred size when set, else a Text's) when enabled and at every LateUpdate; a VerticalLayoutGroup
// at every LateUpdate stacks its active children from its top in sibling order at its full width, each keeping its
// height (as Unity does with childControlHeight and childForceExpandHeight off, as every layout sets them); a
// ScrollRect maps normalized positions to its content's position inside the viewport (no scrolling by wheel or drag).
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Mask : UIBehaviour
	{
		public bool showMaskGraphic = true;
	}

	public class RectMask2D : UIBehaviour
	{
	}

	public class LayoutElement : UIBehaviour
	{
		public bool ignoreLayout;
		public float preferredWidth = -1;
	}

	public class ContentSizeFitter : UIBehaviour
	{
		public enum FitMode
		{
			Unconstrained,
			PreferredSize
		}

		public FitMode horizontalFit;

		protected override void OnEnable()
		{
			base.OnEnable();
			Fit();
		}

		protected virtual void LateUpdate() => Fit();

		private void Fit()
		{
			if (!(transform is RectTransform rt) || horizontalFit == FitMode.Unconstrained)
				return;
			var element = GetComponent<LayoutElement>();
			var text = GetComponent<Text>();
			var size = element != null && !element.ignoreLayout && element.preferredWidth >= 0 ? element.preferredWidth
				: text != null ? text.preferredWidth : 0;
			if (rt.rect.width != size)
				rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, size);
		}
	}

	public class VerticalLayoutGroup : UIBehaviour
	{
		public bool childControlHeight = true;
		public bool childForceExpandHeight = true;

		protected virtual void LateUpdate()
		{
			var width = ((RectTransform) transform).rect.width;
			var top = 0f;
			foreach (var child in transform.Children)
			{
				if (!(child is RectTransform rt) || !child.gameObject.activeInHierarchy)
					continue;
				var height = rt.sizeDelta.y;
				rt.anchorMin = rt.anchorMax = new Vector2(0, 1);
				rt.sizeDelta = new Vector2(width, height);
				rt.anchoredPosition = new Vector2(width * rt.pivot.x, -top - height * (1 - rt.pivot.y));
				top += height;
			}
		}
	}

	public class ScrollRect : UIBehaviour
	{
		public RectTransform content;
		public RectTransform viewport;
		public UnityEvent<Vector2> onValueChanged = new UnityEvent<Vector2>();

		private RectTransform View => viewport != null ? viewport : transform as RectTransform;

		public Vector2 normalizedPosition
		{
			get => new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition);
			set
			{
				SetNormalized(value.x, 0);
				SetNormalized(value.y, 1);
			}
		}

		public float horizontalNormalizedPosition
		{
			get => GetNormalized(0);
			set => SetNormalized(value, 0);
		}

		public float verticalNormalizedPosition
		{
			get => GetNormalized(1);
			set => SetNormalized(value, 1);
		}

		// The content's min and max corner in the view's space.
		private (Vector2 min, Vector2 max) ContentBounds()
		{
			var rect = content.rect;
			Vector2 a = View.InverseTransformPoint(content.TransformPoint(rect.min));
			Vector2 b = View.InverseTransformPoint(content.TransformPoint(rect.max));
			return (Vector2.Min(a, b), Vector2.Max(a, b));
		}

		private float GetNormalized(int axis)
		{
			if (content == null)
				return 0;
			var (min, max) = ContentBounds();
			var view = View.rect;
			var range = max[axis] - min[axis] - view.size[axis];
			if (range <= 0)
				return view.min[axis] > min[axis] ? 1 : 0;
			return (view.min[axis] - min[axis]) / range;
		}

		private void SetNormalized(float value, int axis)
		{
			if (content == null)
				return;
			var (min, max) = ContentBounds();
			var view = View.rect;
			var range = max[axis] - min[axis] - view.size[axis];
			var offset = view.min[axis] - value * range - min[axis];
			if (!(Mathf.Abs(offset) > 0.01f))
				return;
			var position = content.anchoredPosition;
			position[axis] += offset;
			content.anchoredPosition = position;
			onValueChanged.Invoke(normalizedPosition);
		}
	}
}
