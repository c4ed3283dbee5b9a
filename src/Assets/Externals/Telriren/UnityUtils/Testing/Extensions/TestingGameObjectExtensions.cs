using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Externals.Telriren.UnityUtils.Testing.Extensions
{
	public static class TestingGameObjectExtensions
	{
		/// <summary>
		/// The screen point (pixels) at the centre of the object's rect.
		/// </summary>
		public static Vector2 GetClickPosition(this GameObject gameObject)
		{
			var transform = (RectTransform)gameObject.transform;
			var position = transform.TransformPoint(transform.rect.center);
			var canvas = gameObject.GetComponentInParent<Canvas>();
			if (canvas != null && canvas.rootCanvas.renderMode != RenderMode.ScreenSpaceOverlay && canvas.rootCanvas.worldCamera != null)
			{
				position = canvas.rootCanvas.worldCamera.WorldToScreenPoint(position);
			}

			return position;
		}

		/// <summary>
		/// Moves the mouse to the object's click position plus the offset; gives the object hit there
		/// (null when nothing is hit) and the position.
		/// </summary>
		public static async Task<Tuple<GameObject, Vector2>> MoveMouseToPosition(this GameObject gameObject, Vector2 offset)
		{
			var position = gameObject.GetClickPosition() + offset;
			await MoveMouseToPosition(position);
			return Tuple.Create(GetClickTarget(position), position);
		}

		public static async Task MoveMouseToPosition(Vector2 position)
		{
			MouseSimulation.MoveCursor(position);
			await TestBehaviour.Wait();
		}

		/// <summary>
		/// The front-most object the event system's raycasters hit at the screen point, or null.
		/// </summary>
		public static GameObject GetClickTarget(Vector2 position)
		{
			var eventSystem = EventSystem.current;
			var hits = new List<RaycastResult>();
			eventSystem.RaycastAll(new PointerEventData(eventSystem) { position = position }, hits);
			return hits.Count > 0 ? hits[0].gameObject : null;
		}

		/// <summary>
		/// Sends the event to the first handler of T from the target up its parents.
		/// </summary>
		public static void SimulateEvent<T>(this GameObject target, BaseEventData data, ExecuteEvents.EventFunction<T> handler) where T : IEventSystemHandler
		{
			ExecuteEvents.ExecuteHierarchy(target, data, handler);
		}
	}
}
