using System;
using Assets.Telriren.UnityTools.Behaviour;
using Assets.Telriren.UnityTools.UnityExtensions;
using Assets.Telriren.UnityUtils.UI.Controls.Numeric;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Brabedex.Scripts.Properties.Editing
{
	/// <summary>
	/// A label that changes its row's NumericStepper by dragging: Speed per pixel to the right.
	/// </summary>
	public class DragValueChanger : BehaviourBase, IDragHandler
	{
		public float Speed = 1;

		public event Action<DragValueChanger> ValueChangeEvent;

		public void OnDrag(PointerEventData eventData)
		{
			var stepper = transform.parent.GetComponentInChildren<NumericStepper>();
			stepper.Value = Mathf.Max(0, Mathf.Round((stepper.Value ?? 0) + eventData.delta.x * Speed));
			ValueChangeEvent.Dispatch(this);
		}
	}
}
