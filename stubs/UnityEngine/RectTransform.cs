// Stand-in for Unity's RectTransform: anchors, pivot, size and the rect computed from the parent's rect.
namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		public enum Axis
		{
			Horizontal,
			Vertical
		}

		private Vector2 _anchorMin = new Vector2(0.5f, 0.5f);
		private Vector2 _anchorMax = new Vector2(0.5f, 0.5f);
		private Vector2 _pivot = new Vector2(0.5f, 0.5f);
		private Vector2 _anchoredPosition;
		private Vector2 _sizeDelta = new Vector2(100, 100);

		private Rect ParentRect => parent is RectTransform p ? p.rect : new Rect(0, 0, 0, 0);

		public Rect rect
		{
			get
			{
				var size = SizeIn(ParentRect.size);
				return new Rect(-_pivot.x * size.x, -_pivot.y * size.y, size.x, size.y);
			}
		}

		private Vector2 SizeIn(Vector2 parentSize) => parentSize * (_anchorMax - _anchorMin) + _sizeDelta;

		public Vector2 anchorMin
		{
			get => _anchorMin;
			set => Resize(() => _anchorMin = value);
		}

		public Vector2 anchorMax
		{
			get => _anchorMax;
			set => Resize(() => _anchorMax = value);
		}

		public Vector2 sizeDelta
		{
			get => _sizeDelta;
			set => Resize(() => _sizeDelta = value);
		}

		public Vector2 pivot
		{
			get => _pivot;
			set => _pivot = value;
		}

		public Vector2 anchoredPosition
		{
			get => _anchoredPosition;
			set => _anchoredPosition = value;
		}

		public Vector2 offsetMin
		{
			get => _anchoredPosition - _sizeDelta * _pivot;
			set
			{
				var offset = value - offsetMin;
				Resize(() => _sizeDelta -= offset);
				_anchoredPosition += offset * (Vector2.one - _pivot);
			}
		}

		public Vector2 offsetMax
		{
			get => _anchoredPosition + _sizeDelta * (Vector2.one - _pivot);
			set
			{
				var offset = value - offsetMax;
				Resize(() => _sizeDelta += offset);
				_anchoredPosition += offset * _pivot;
			}
		}

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			var parentSize = ParentRect.size;
			var delta = _sizeDelta;
			if (axis == Axis.Horizontal)
			{
				delta.x = size - parentSize.x * (_anchorMax.x - _anchorMin.x);
			}
			else
			{
				delta.y = size - parentSize.y * (_anchorMax.y - _anchorMin.y);
			}
			sizeDelta = delta;
		}

		/// <summary>Corners in world space: bottom-left, top-left, top-right, bottom-right.</summary>
		public void GetWorldCorners(Vector3[] corners)
		{
			// A null array or one shorter than four throws here, whereas Unity logs an error and
			// leaves the array unchanged.
			var r = rect;
			corners[0] = TransformPoint(new Vector3(r.xMin, r.yMin, 0));
			corners[1] = TransformPoint(new Vector3(r.xMin, r.yMax, 0));
			corners[2] = TransformPoint(new Vector3(r.xMax, r.yMax, 0));
			corners[3] = TransformPoint(new Vector3(r.xMax, r.yMin, 0));
		}

		private Vector2 AnchorReference
		{
			get
			{
				var p = ParentRect;
				var anchor = new Vector2(Mathf.Lerp(_anchorMin.x, _anchorMax.x, _pivot.x), Mathf.Lerp(_anchorMin.y, _anchorMax.y, _pivot.y));
				return p.min + p.size * anchor;
			}
		}

		internal override Vector3 GetLocalPosition()
		{
			var xy = AnchorReference + _anchoredPosition;
			return new Vector3(xy.x, xy.y, _localPosition.z);
		}

		internal override void SetLocalPosition(Vector3 value)
		{
			_anchoredPosition = new Vector2(value.x, value.y) - AnchorReference;
			_localPosition.z = value.z;
		}

		internal override void CopyStateFrom(Component original)
		{
			base.CopyStateFrom(original);
			if (original is RectTransform r)
			{
				_anchorMin = r._anchorMin;
				_anchorMax = r._anchorMax;
				_pivot = r._pivot;
				_anchoredPosition = r._anchoredPosition;
				_sizeDelta = r._sizeDelta;
			}
		}

		internal override void TakeOver(Transform old)
		{
			base.TakeOver(old);
			localPosition = old.localPosition;
		}

		private void Resize(System.Action change)
		{
			var old = rect.size;
			change();
			SizeMaybeChanged(old);
		}

		/// <summary>Sends OnRectTransformDimensionsChange here and to the descendants whose size follows, if the size changed.</summary>
		internal void SizeMaybeChanged(Vector2 oldSize)
		{
			var size = rect.size;
			if (size.x == oldSize.x && size.y == oldSize.y)
			{
				return;
			}
			SendMessageToComponents(gameObject, "OnRectTransformDimensionsChange");
			foreach (var child in Children.ToArray())
			{
				if (child is RectTransform r)
				{
					r.SizeMaybeChanged(r.SizeIn(oldSize));
				}
			}
		}
	}
}
