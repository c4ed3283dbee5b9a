/*
 * Receives wheel offsets that WheelSupport has already scaled and y-flipped.
 */
using UnityEngine;

namespace Brabedex.Scripts.Movement.Scrolling
{
	public interface IWheelScroller
	{
		void ScrollByWheel(Vector2 offset);
	}
}
