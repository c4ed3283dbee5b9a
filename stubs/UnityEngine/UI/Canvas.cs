// Stand-in for Unity's Canvas, CanvasGroup, CanvasScaler and GraphicRaycaster. A root screen-space canvas sizes its
// RectTransform to the screen: size Screen.width/height divided by scaleFactor, scale scaleFactor, centred on the
// screen, so world units are screen pixels. The raycaster hit-tests rects only (camera modes map screen to world as
// overlay does); Mask and RectMask2D clip hits to their rect, a CanvasGroup with blocksRaycasts off blocks them.
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	public enum RenderMode
	{
		ScreenSpaceOverlay,
		ScreenSpaceCamera,
		WorldSpace
	}

	public class Canvas : Behaviour
	{
		[SerializeField]
		private float _scaleFactor = 1;

		public RenderMode renderMode;
		public float referencePixelsPerUnit = 100;
		public Camera worldCamera;
		public int sortingOrder;
		public int targetDisplay;

		public float scaleFactor
		{
			get => _scaleFactor;
			set
			{
				_scaleFactor = value > 0 ? value : 1;
				Refresh();
			}
		}

		private Canvas ParentCanvas => transform.parent != null ? transform.parent.GetComponentInParent<Canvas>() : null;
		public bool isRootCanvas => ParentCanvas == null;
		public Canvas rootCanvas => isRootCanvas ? this : ParentCanvas.rootCanvas;

		// The order the canvas's graphics sort by: its own when it is a root, else its parent's.
		internal int SortOrder => isRootCanvas ? sortingOrder : ParentCanvas.SortOrder;

		private void OnEnable() => Refresh();
		private void Update() => Refresh();

		internal void Refresh()
		{
			if (!(transform is RectTransform rt) || renderMode == RenderMode.WorldSpace || !isRootCanvas)
				return;
			var s = _scaleFactor;
			var size = new Vector2(Screen.width / s, Screen.height / s);
			var center = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
			if (rt.sizeDelta == size && rt.localScale == new Vector3(s, s, s) && rt.position == center)
				return;
			rt.anchorMin = rt.anchorMax = Vector2.zero;
			rt.pivot = new Vector2(0.5f, 0.5f);
			rt.sizeDelta = size;
			rt.localScale = new Vector3(s, s, s);
			rt.position = center;
		}
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
		public bool interactable = true;
		public bool blocksRaycasts = true;
		public bool ignoreParentGroups;
	}
}

namespace UnityEngine.UI
{
	/// <summary>Keeps its canvas's scaleFactor and referencePixelsPerUnit at its own (constant pixel size).</summary>
	public class CanvasScaler : UIBehaviour
	{
		[SerializeField]
		private float _scaleFactor = 1;

		public float referencePixelsPerUnit = 100;

		public float scaleFactor
		{
			get => _scaleFactor;
			set
			{
				_scaleFactor = value > 0 ? value : 1;
				Handle();
			}
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			Handle();
		}

		protected virtual void Update() => Handle();

		private void Handle()
		{
			var canvas = GetComponent<Canvas>();
			if (canvas == null)
				return;
			if (canvas.scaleFactor != _scaleFactor)
				canvas.scaleFactor = _scaleFactor;
			canvas.referencePixelsPerUnit = referencePixelsPerUnit;
			canvas.Refresh();
		}
	}

	/// <summary>Hits the raycastTarget graphics under its canvas (not under a nested canvas that has its own raycaster).</summary>
	public class GraphicRaycaster : BaseRaycaster
	{
		private Canvas Canvas => GetComponent<Canvas>();

		public override Camera eventCamera => Canvas == null || Canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : Canvas.worldCamera;

		public override int sortOrderPriority => Canvas != null && Canvas.renderMode == RenderMode.ScreenSpaceOverlay ? Canvas.SortOrder : int.MinValue;

		public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
		{
			if (Canvas == null)
				return;
			var hits = new List<RaycastResult>();
			var depth = 0;
			Walk(transform, eventData.position, true, hits, ref depth);
			for (var i = hits.Count - 1; i >= 0; i--)
			{
				var hit = hits[i];
				hit.index = resultAppendList.Count;
				resultAppendList.Add(hit);
			}
		}

		private void Walk(Transform t, Vector2 point, bool blocks, List<RaycastResult> hits, ref int depth)
		{
			if (!t.gameObject.activeInHierarchy)
				return;
			if (t != transform && t.GetComponent<GraphicRaycaster>() is GraphicRaycaster other && other.IsActive())
				return;
			var group = t.GetComponent<CanvasGroup>();
			if (group != null && group.enabled)
				blocks = group.blocksRaycasts && (blocks || group.ignoreParentGroups);
			var mask = t.GetComponent<Mask>();
			var rectMask = t.GetComponent<RectMask2D>();
			if ((mask != null && mask.IsActive() || rectMask != null && rectMask.IsActive()) && !Contains(t, point))
				return;
			var graphic = t.GetComponent<Graphic>();
			depth++;
			if (blocks && graphic != null && graphic.IsActive() && graphic.raycastTarget && Contains(t, point))
			{
				hits.Add(new RaycastResult
				{
					gameObject = t.gameObject,
					module = this,
					depth = depth,
					sortingOrder = graphic.canvas != null ? graphic.canvas.SortOrder : 0,
					screenPosition = point,
					worldPosition = point,
					worldNormal = -Vector3.forward
				});
			}
			for (var i = 0; i < t.childCount; i++)
				Walk(t.GetChild(i), point, blocks, hits, ref depth);
		}

		internal static bool Contains(Transform t, Vector2 screenPoint)
		{
			return t is RectTransform rt && rt.rect.Contains((Vector2)rt.InverseTransformPoint(screenPoint));
		}
	}
}
