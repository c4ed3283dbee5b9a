// Stand-in for Unity's event data: BaseEventData, PointerEventData and RaycastResult.
using UnityEngine;

namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		/// <summary>
		/// Unity keeps this event system for the event data's currentInputModule and
		/// selectedObject; this stub ignores the argument and has neither.
		/// </summary>
		public BaseEventData(EventSystem eventSystem)
		{
		}

		public bool used { get; private set; }
		public void Use() => used = true;
		public void Reset() => used = false;
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton
		{
			Left = 0,
			Right = 1,
			Middle = 2
		}

		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
		}

		public InputButton button { get; set; }
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public Vector2 pressPosition { get; set; }
		public Vector2 scrollDelta { get; set; }
		public GameObject pointerEnter { get; set; }
		public GameObject pointerPress { get; set; }
		public GameObject pointerDrag { get; set; }
		public RaycastResult pointerCurrentRaycast { get; set; }
		public int clickCount { get; set; }
		public float clickTime { get; set; }
		public bool eligibleForClick { get; set; }
		public bool dragging { get; set; }
		public bool useDragThreshold { get; set; } = true;
	}

	public struct RaycastResult
	{
		public GameObject gameObject { get; set; }
		public BaseRaycaster module;
		public float distance;
		public float index;
		public int depth;
		public int sortingLayer;
		public int sortingOrder;
		public Vector3 worldPosition;
		public Vector3 worldNormal;
		public Vector2 screenPosition;
	}
}
