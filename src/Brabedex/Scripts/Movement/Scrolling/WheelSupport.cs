using Assets.Brabedex.Scripts.Constants;
using Assets.Telriren.UnityUtils.UnityExtensions;
using UnityEngine;

namespace Brabedex.Scripts.Movement.Scrolling
{
	/// <summary>
	/// Turns wheel steps over an area into scroll offsets for its scroller.
	/// </summary>
	public class WheelSupport
	{
		/// <summary>
		/// Seconds after the last wheel step during which scrolling counts as going on.
		/// </summary>
		private const float PauseTime = 0.3f;

		private readonly IWheelScroller _scroller;
		private readonly RectTransform _area;
		private float _lastWheelTime = float.NegativeInfinity;

		public WheelSupport(IWheelScroller scroller, RectTransform area)
		{
			_scroller = scroller;
			_area = area;
		}

		public bool IsScrollingPause => Time.time - _lastWheelTime < PauseTime;

		public void UpdateWheel()
		{
			var delta = Input.mouseScrollDelta;
			if (delta == Vector2.zero || !_area.ContainsCurrentMousePoint())
			{
				return;
			}
			_lastWheelTime = Time.time;
			// The wheel counts up when turned away, which shows what lies above: the content goes down.
			_scroller.ScrollByWheel(new Vector2(delta.x, -delta.y) * ControlsConstants.ScrollSensitivity);
		}
	}
}
