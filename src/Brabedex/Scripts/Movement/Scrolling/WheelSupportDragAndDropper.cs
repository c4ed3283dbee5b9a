/*
 * A drag moves DraggingTransform by the pointer's displacement measured in the transform's parent
 * space, so the parent's scale and offset are taken into account. Wheel scrolling goes through a
 * WheelSupport made on first use over this rect. Nothing here calls its UpdateWheel, and
 * ScrollByWheel fires only when it is called.
 */
using Assets.Telriren.UnityTools.UnityExtensions;
using Assets.Telriren.UnityUtils.UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Brabedex.Scripts.Movement.Scrolling
{
	/// <summary>
	/// Moves DraggingTransform with the pointer on the enabled axes while dragged, and scrolls it
	/// by the mouse wheel otherwise.
	/// </summary>
	public abstract class WheelSupportDragAndDropper : RectTransformBehaviour, IWheelScroller, IDragHandler, IEndDragHandler
	{
		[SerializeField] private bool _horizontal = true;
		[SerializeField] private bool _vertical = true;
		private WheelSupport _wheelSupport;
		private Vector2 _startPosition;
		private Vector2 _pressPosition;

		public bool Horizontal => _horizontal;
		public bool Vertical => _vertical;
		public bool IsDragging { get; private set; }
		public WheelSupport WheelSupport => _wheelSupport ?? (_wheelSupport = new WheelSupport(this, RectTransform));

		protected abstract RectTransform DraggingTransform { get; }

		public abstract void ScrollByWheel(Vector2 offset);

		public void OnBeginDrag(PointerEventData eventData)
		{
			// The start point is pressPosition, not the current position, so the movement made
			// before begin-drag fires is not lost.
			StartDrag(eventData.pressPosition);
		}

		public void OnDrag(PointerEventData eventData)
		{
			if (!IsDragging)
			{
				return;
			}
			// Example: a press at (100, 50) and the pointer at (130, 40) in parent space give
			// delta (30, -10). With Vertical off, the target is start + (30, 0).
			var delta = ToParentSpace(eventData.position) - _pressPosition;
			SetTargetPosition(_startPosition + new Vector2(Horizontal ? delta.x : 0, Vertical ? delta.y : 0));
		}

		public void OnEndDrag(PointerEventData eventData)
		{
			if (IsDragging)
			{
				OnEndDrag();
			}
		}

		protected virtual void StartDrag(Vector2 pressPosition)
		{
			IsDragging = true;
			// The start is stored in local position, the same space as ToParentSpace results, so
			// the two can be added.
			_startPosition = DraggingTransform.localPosition;
			_pressPosition = ToParentSpace(pressPosition);
		}

		protected virtual void OnEndDrag()
		{
			IsDragging = false;
		}

		protected virtual void SetTargetPosition(Vector2 position)
		{
			DraggingTransform.SetLocalPositionXY(position);
		}

		private Vector2 ToParentSpace(Vector2 screenPoint)
		{
			// InverseTransformPoint takes the screen point as a world point, which holds on
			// screen-space-overlay canvases.
			return DraggingTransform.parent.InverseTransformPoint(screenPoint);
		}
	}
}
