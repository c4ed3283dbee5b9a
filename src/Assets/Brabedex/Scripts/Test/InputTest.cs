/*
 * Builds a left-button PointerEventData for the current EventSystem in Start and sets its click
 * count, without sending the event to any handler.
 */
using Assets.Telriren.UnityTools.Behaviour;
using Assets.Telriren.UnityTools.UnityExtensions;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Brabedex.Scripts.Test
{
	public class InputTest : BehaviourBase
	{
		protected override void Start()
		{
			base.Start();

			var ev = new PointerEventData(EventSystem.current);

			ev.button = PointerEventData.InputButton.Left;
			ev.clickCount = 1;
			ev.clickCount = 2;
		}
	}
}
