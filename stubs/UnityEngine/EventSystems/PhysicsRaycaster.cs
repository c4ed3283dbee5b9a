// Stand-in for Unity's PhysicsRaycaster: builds the pointer's ray from its camera; there are no 3D colliders to hit.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	[RequireComponent(typeof(Camera))]
	public class PhysicsRaycaster : BaseRaycaster
	{
		private Camera _camera;

		protected PhysicsRaycaster()
		{
		}

		public override Camera eventCamera => _camera != null ? _camera : (_camera = GetComponent<Camera>());

		/// <summary>Every layer: the camera stand-in culls nothing.</summary>
		public int finalEventMask => -1;

		public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
		{
		}

		/// <summary>The ray from the camera through the pointer (screen and world are one to one) and its length to the far clip plane.</summary>
		protected bool ComputeRayAndDistance(PointerEventData eventData, ref Ray ray, ref float distanceToClipPlane)
		{
			var camera = eventCamera;
			if (camera == null)
				return false;
			var origin = camera.ScreenToWorldPoint(eventData.position);
			origin.z = camera.transform.position.z;
			ray = new Ray(origin, camera.transform.rotation * Vector3.forward);
			distanceToClipPlane = camera.farClipPlane - camera.nearClipPlane;
			return true;
		}
	}
}
