using Assets.Telriren.UnityTools.Behaviour;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Brabedex.Scripts.Test
{
	/// <summary>
	/// Prints a fixed message to the console whenever a pointer press lands on this object.
	/// </summary>
	public class RaycasterTest : BehaviourBase, IPointerDownHandler
	{
		public void OnPointerDown(PointerEventData eventData)
		{
			print("HUJ!!!");
		}
	}
}
