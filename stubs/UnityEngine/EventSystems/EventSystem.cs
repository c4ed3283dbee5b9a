// Stand-in for Unity's EventSystem, BaseInputModule, StandaloneInputModule, BaseInput and BaseRaycaster:
// each frame the module turns the stand-in Input's mouse and keys into pointer, scroll, select, submit and cancel events.
// EventSystem.current creates an "EventSystem" object with a StandaloneInputModule when there is none,
// and so does the first enabled raycaster at its Start.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		private static readonly List<EventSystem> s_Systems = new List<EventSystem>();
		private BaseInputModule _module;
		private bool _selecting;

		/// <summary>
		/// Unity gives null here when no event system exists, rather than creating one.
		/// </summary>
		public static EventSystem current
		{
			get
			{
				Ensure();
				return s_Systems.Count > 0 ? s_Systems[0] : null;
			}
		}

		internal static void Ensure()
		{
			s_Systems.RemoveAll(s => s == null);
			if (s_Systems.Count > 0)
				return;
			var go = new GameObject("EventSystem");
			var system = go.AddComponent<EventSystem>();
			go.AddComponent<StandaloneInputModule>();
			if (!s_Systems.Contains(system))
				s_Systems.Add(system);
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			if (!s_Systems.Contains(this))
				s_Systems.Add(this);
		}

		protected override void OnDisable()
		{
			s_Systems.Remove(this);
			base.OnDisable();
		}

		public int pixelDragThreshold = 10;
		public GameObject currentSelectedGameObject { get; private set; }
		public BaseInputModule currentInputModule => _module != null ? _module : (_module = GetComponent<BaseInputModule>());

		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer = null)
		{
			// Unity logs an error for a selection requested while another is in progress; this
			// stub returns silently then, as Unity also does for the object already selected.
			if (_selecting || selected == currentSelectedGameObject)
				return;
			_selecting = true;
			try
			{
				var data = pointer ?? new BaseEventData(this);
				ExecuteEvents.Execute(currentSelectedGameObject, data, ExecuteEvents.deselectHandler);
				currentSelectedGameObject = selected;
				ExecuteEvents.Execute(selected, data, ExecuteEvents.selectHandler);
			}
			finally
			{
				_selecting = false;
			}
		}

		/// <summary>Every enabled raycaster's hits, front-most first.</summary>
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
			foreach (var raycaster in BaseRaycaster.All.ToArray())
			{
				if (raycaster != null && raycaster.IsActive())
					raycaster.Raycast(eventData, raycastResults);
			}
			raycastResults.Sort(Compare);
		}

		/// <summary>
		/// Unity's comparer also weighs the event cameras' depth, render order priority and sorting
		/// layer; this one uses only sort order priority, sorting order, depth, distance and index.
		/// </summary>
		private static int Compare(RaycastResult a, RaycastResult b)
		{
			if (a.module != b.module && a.module != null && b.module != null && a.module.sortOrderPriority != b.module.sortOrderPriority)
				return b.module.sortOrderPriority.CompareTo(a.module.sortOrderPriority);
			if (a.sortingOrder != b.sortingOrder)
				return b.sortingOrder.CompareTo(a.sortingOrder);
			if (a.depth != b.depth)
				return b.depth.CompareTo(a.depth);
			if (a.distance != b.distance)
				return a.distance.CompareTo(b.distance);
			return a.index.CompareTo(b.index);
		}

		protected virtual void Update()
		{
			if (current != this)
				return;
			var module = currentInputModule;
			if (module != null && module.IsActive())
				module.Process();
		}
	}

	public class BaseInput : UIBehaviour
	{
		public Vector2 compositionCursorPos { get; set; }
		public virtual Vector2 mousePosition => Input.mousePosition;
		public virtual Vector2 mouseScrollDelta => Input.mouseScrollDelta;
		public virtual bool GetMouseButtonDown(int button) => Input.GetMouseButtonDown(button);
		public virtual bool GetMouseButtonUp(int button) => Input.GetMouseButtonUp(button);
	}

	public abstract class BaseInputModule : UIBehaviour
	{
		private BaseInput _input;

		public BaseInput input
		{
			get
			{
				if (_input == null)
					_input = GetComponent<BaseInput>();
				if (_input == null)
					_input = gameObject.AddComponent<BaseInput>();
				return _input;
			}
		}

		protected EventSystem eventSystem => GetComponent<EventSystem>();

		public abstract void Process();
	}

	/// <summary>
	/// Mouse buttons 0..2 give pointer down, up, click (same object, 0.3 s apart counts up clickCount), potential drag,
	/// begin drag / drag / end drag past EventSystem.pixelDragThreshold, drop; the left pointer gives enter/exit and scroll.
	/// Return / KeypadEnter submit and Escape cancels on the selected object unless its update-selected handler used the event.
	/// </summary>
	public class StandaloneInputModule : BaseInputModule
	{
		/// <summary>
		/// Unity's module also handles touch input; this stub reads the mouse only, with one event
		/// data per button.
		/// </summary>
		private readonly PointerEventData[] _pointers = new PointerEventData[3];
		private readonly GameObject[] _lastPress = new GameObject[3];
		private readonly List<RaycastResult> _hits = new List<RaycastResult>();

		public override void Process()
		{
			var es = eventSystem;
			if (es == null)
				return;
			var selected = es.currentSelectedGameObject;
			var keyData = new BaseEventData(es);
			if (selected != null)
				ExecuteEvents.Execute(selected, keyData, ExecuteEvents.updateSelectedHandler);

			Vector2 position = input.mousePosition;
			var delta = _pointers[0] == null ? Vector2.zero : position - _pointers[0].position;
			for (var b = 0; b < 3; b++)
			{
				var d = _pointers[b] ??= new PointerEventData(es) { button = (PointerEventData.InputButton)b };
				d.Reset();
				d.position = position;
				d.delta = delta;
				d.scrollDelta = Vector2.zero;
			}
			es.RaycastAll(_pointers[0], _hits);
			var hit = _hits.Count > 0 ? _hits[0] : default;
			_hits.Clear();
			var go = hit.gameObject;
			foreach (var d in _pointers)
				d.pointerCurrentRaycast = hit;

			for (var b = 0; b < 3; b++)
			{
				ProcessPress(es, _pointers[b], go, b);
				if (b == 0)
					HandleEnterExit(_pointers[0], go);
				ProcessDrag(es, _pointers[b]);
			}

			var scroll = input.mouseScrollDelta;
			if (scroll != Vector2.zero)
			{
				_pointers[0].scrollDelta = scroll;
				ExecuteEvents.ExecuteHierarchy(go, _pointers[0], ExecuteEvents.scrollHandler);
			}

			selected = es.currentSelectedGameObject;
			if (selected != null && !keyData.used)
			{
				// Unity reads the input manager's Submit and Cancel buttons and also sends move
				// events from its axes; this stub checks fixed keys and sends no move events.
				if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
					ExecuteEvents.Execute(selected, keyData, ExecuteEvents.submitHandler);
				else if (Input.GetKeyDown(KeyCode.Escape))
					ExecuteEvents.Execute(selected, keyData, ExecuteEvents.cancelHandler);
			}
		}

		private void ProcessPress(EventSystem es, PointerEventData d, GameObject go, int b)
		{
			if (input.GetMouseButtonDown(b))
			{
				d.eligibleForClick = true;
				d.delta = Vector2.zero;
				d.dragging = false;
				d.useDragThreshold = true;
				d.pressPosition = d.position;
				if (ExecuteEvents.GetEventHandler<ISelectHandler>(go) != es.currentSelectedGameObject)
					es.SetSelectedGameObject(null, d);

				var pressed = ExecuteEvents.ExecuteHierarchy(go, d, ExecuteEvents.pointerDownHandler);
				if (pressed == null)
					pressed = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
				var time = Time.time;
				d.clickCount = pressed != null && pressed == _lastPress[b] && time - d.clickTime < 0.3f ? d.clickCount + 1 : 1;
				d.clickTime = time;
				d.pointerPress = _lastPress[b] = pressed;
				d.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(go);
				if (d.pointerDrag != null)
					ExecuteEvents.Execute(d.pointerDrag, d, ExecuteEvents.initializePotentialDrag);
			}
			if (input.GetMouseButtonUp(b))
			{
				ExecuteEvents.Execute(d.pointerPress, d, ExecuteEvents.pointerUpHandler);
				if (d.pointerPress != null && d.pointerPress == ExecuteEvents.GetEventHandler<IPointerClickHandler>(go) && d.eligibleForClick)
					ExecuteEvents.Execute(d.pointerPress, d, ExecuteEvents.pointerClickHandler);
				else if (d.pointerDrag != null && d.dragging)
					ExecuteEvents.ExecuteHierarchy(go, d, ExecuteEvents.dropHandler);
				d.eligibleForClick = false;
				d.pointerPress = null;
				if (d.pointerDrag != null && d.dragging)
					ExecuteEvents.Execute(d.pointerDrag, d, ExecuteEvents.endDragHandler);
				d.dragging = false;
				d.pointerDrag = null;
			}
		}

		private static void ProcessDrag(EventSystem es, PointerEventData d)
		{
			if (d.pointerDrag == null || d.delta == Vector2.zero)
				return;
			var threshold = es.pixelDragThreshold;
			if (!d.dragging && (!d.useDragThreshold || (d.pressPosition - d.position).sqrMagnitude >= threshold * threshold))
			{
				ExecuteEvents.Execute(d.pointerDrag, d, ExecuteEvents.beginDragHandler);
				d.dragging = true;
			}
			if (!d.dragging)
				return;
			if (d.pointerPress != d.pointerDrag)
			{
				ExecuteEvents.Execute(d.pointerPress, d, ExecuteEvents.pointerUpHandler);
				d.eligibleForClick = false;
				d.pointerPress = null;
			}
			ExecuteEvents.Execute(d.pointerDrag, d, ExecuteEvents.dragHandler);
		}

		private static void HandleEnterExit(PointerEventData d, GameObject target)
		{
			if (d.pointerEnter == target)
				return;
			var common = CommonParent(d.pointerEnter, target);
			for (var t = d.pointerEnter != null ? d.pointerEnter.transform : null; t != null && t != common; t = t.parent)
				ExecuteEvents.Execute(t.gameObject, d, ExecuteEvents.pointerExitHandler);
			d.pointerEnter = target;
			for (var t = target != null ? target.transform : null; t != null && t != common; t = t.parent)
				ExecuteEvents.Execute(t.gameObject, d, ExecuteEvents.pointerEnterHandler);
		}

		private static Transform CommonParent(GameObject a, GameObject b)
		{
			if (a == null || b == null)
				return null;
			for (var t = a.transform; t != null; t = t.parent)
			{
				for (var u = b.transform; u != null; u = u.parent)
				{
					if (t == u)
						return t;
				}
			}
			return null;
		}
	}

	public abstract class BaseRaycaster : UIBehaviour
	{
		internal static readonly List<BaseRaycaster> All = new List<BaseRaycaster>();

		public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);
		public abstract Camera eventCamera { get; }
		public virtual int sortOrderPriority => int.MinValue;

		protected override void OnEnable()
		{
			base.OnEnable();
			All.Add(this);
		}

		/// <summary>
		/// Unity's raycasters create no event system of their own.
		/// </summary>
		protected override void Start()
		{
			base.Start();
			EventSystem.Ensure();
		}

		protected override void OnDisable()
		{
			All.Remove(this);
			base.OnDisable();
		}
	}
}
