/*
 * Scrolls a content RectTransform inside a viewport by drag, fling and mouse wheel, with elastic
 * edges. During a drag LateUpdate averages pointer speed and SetTargetPosition halves new
 * overshoot; when the drag ends that average becomes _speed. Each later frame MoveBySpeed moves
 * content and applies friction, FixBounds pulls out-of-bounds content back, and FixSpeed brakes
 * motion on out-of-bounds axes. ScrollByWheel sets the same _speed, and OnScrollChanged lets
 * subclasses react to movement.
 */
using System;
using Assets.Telriren.UnityTools.UnityExtensions;
using Assets.Telriren.UnityUtils.Extensions;
using Assets.Telriren.UnityUtils.Geometry;
using Assets.Telriren.UnityUtils.UnityExtensions;

using Telriren.Utils;

using UnityEngine;
using UnityEngine.EventSystems;

namespace Brabedex.Scripts.Movement.Scrolling
{
    public class Scroller : WheelSupportDragAndDropper, IBeginDragHandler, IWheelScroller, IPointerDownHandler
    {
        /// <summary>
        /// Size of the averaging window, in LateUpdate samples, for the fling speed taken when a
        /// drag ends.
        /// </summary>
        private const int DragSpeedFrames = 5;

        private readonly AverageCalculator _fingerSpeedCalculator = new AverageCalculator(DragSpeedFrames);

        private float _wheelOffsetRatio = 20f;

        [SerializeField]
        private RectTransform _viewPort = null;
        [SerializeField]
        private RectTransform _content = null;

        [SerializeField]
        private float _minOffBoundsReturnSpeed = 60.0f; // To move out of bounds tab in a reasonable time

        /// <summary>
        /// Return speed per unit of out-of-bounds distance in FixBounds: 50 units out returns at
        /// 400 units per second.
        /// </summary>
        [SerializeField]
        private float _offBoundsMult = 8.0f;

        [SerializeField]
        private float _frictionAcceleration = 700.0f;

        [SerializeField]
        private float _offBoundsFriction = 10000.0f;

        [SerializeField]
        private float _maxOffBoundsSpeed = 3000.0f;

        private Vector2 _speed;
        private Vector2 _lastPointerPosition;
        /// <summary>
        /// Bounds offset when the drag began; its absolute value is the step SetTargetPosition
        /// passes to StepToZero before halving the remaining overshoot.
        /// </summary>
        private Vector2 _boundsOffset;

        public RectTransform Viewport
        {
            get
            {
                return _viewPort;
            }

            set
            {
                if (_viewPort != value)
                {
                    _viewPort = value;
                    ResetMotion();
                }
            }
        }

        public RectTransform Content
        {
            get
            {
                return _content;
            }

            set
            {
                if (_content != value)
                {
                    _content = value;
                    ResetMotion();
                }
            }
        }

        protected override RectTransform DraggingTransform
        {
            get
            {
                return Content;
            }
        }

        protected override void StartDrag(Vector2 pressPosition)
        {
            // Repeat press events mid-drag are ignored so the first pointer sample and starting
            // bounds offset stand.
            if (IsDragging)
            {
                return;
            }

            base.StartDrag(pressPosition);

            _lastPointerPosition = RectTransform.GetLocalMousePosition();
            // Drops samples from an earlier drag so the fling reflects only this one; ResetMotion
            // below also cancels a running fling.
            _fingerSpeedCalculator.Clear();

            _boundsOffset = GetLocalBoundsOffset();

            ResetMotion();
        }

        protected override void OnEndDrag()
        {
            base.OnEndDrag();
        }

        protected virtual void OnScrollChanged()
        {
        }

        protected override void SetTargetPosition(Vector2 position)
        {
            base.SetTargetPosition(position);

            if (!WheelSupport.IsScrollingPause)
            {
                var boundsOffset = GetLocalBoundsOffset();

                boundsOffset = boundsOffset.StepToZero(_boundsOffset.Abs());
                if (boundsOffset != Vector2.zero)
                {
                    // The result is localPosition plus half the remaining offset: content dragged
                    // 40 units past the min edge, from an in-bounds start, has offset -40 and is
                    // set back to 20 units past.
                    var fromPosition = (Vector2) Content.localPosition + boundsOffset;
                    Content.SetLocalPositionXY(fromPosition - boundsOffset / 2);
                }
            }

            OnScrollChanged();
        }

        public void LateUpdate()
        {
            var previousPosition = Content.localPosition;

            if (IsDragging)
            {
                var currentPointerPosition = RectTransform.GetLocalMousePosition();
                var speed = (currentPointerPosition - _lastPointerPosition) / Time.deltaTime;

                if (!Vertical)
                {
                    speed.y = 0;
                }

                if (!Horizontal)
                {
                    speed.x = 0;
                }

                _fingerSpeedCalculator.AddValue(speed);

                _lastPointerPosition = currentPointerPosition;
            }
            else if (!_fingerSpeedCalculator.IsEmpty)
            {
                // First frame after a drag: the averaged speed becomes the fling speed, and
                // clearing makes this run once per drag.
                _speed = _fingerSpeedCalculator.GetAverage();
                _fingerSpeedCalculator.Clear();
            }

            if (!IsDragging)
            {
                WheelSupport.UpdateWheel();

                var positionBeforeMove = _content.localPosition;

                // Content moves before bounds are corrected, so a fling can carry it past an edge
                // before FixBounds pulls it back.
                MoveBySpeed();

                if (!WheelSupport.IsScrollingPause)
                {
                    Vector2 boundsOffset = FixBounds();

                    // Because eq will be compared with epsilon
                    if (!boundsOffset.FuzzyEqualsZero() && _speed != Vector2.zero)
                    {
                        // Braking runs only while content is both out of bounds and still moving;
                        // resting content is left to FixBounds.
                        FixSpeed(positionBeforeMove, boundsOffset);
                    }
                }
            }

            if (Content.localPosition != previousPosition)
            {
                OnScrollChanged();
            }
        }

        private void FixSpeed(Vector3 previousPosition, Vector2 offBoundsOffset)
        {
            var realSpeed = (_content.localPosition - previousPosition) / Time.deltaTime;

            FixSpeed(realSpeed, Axis.X, offBoundsOffset);
            FixSpeed(realSpeed, Axis.Y, offBoundsOffset);
        }

        /// <summary>
        /// Only an axis with a nonzero out-of-bounds offset is braked, by _offBoundsFriction *
        /// Time.deltaTime, about 167 per frame at 60 fps.
        /// </summary>
        private void FixSpeed(Vector3 realSpeed, Axis axis, Vector2 offBoundsOffset)
        {
            if (offBoundsOffset.Get(axis) != 0)
            {
                _speed = _speed.StepTo(0, axis, _offBoundsFriction * Time.deltaTime);
                // To be sure that scroller will not bounce background points
                _speed = _speed.Set(_speed.Get(axis).ClampAbs(_maxOffBoundsSpeed), axis);
            }
        }

        /// <summary>
        /// Return speed is max(distance * _offBoundsMult, _minOffBoundsReturnSpeed) per second: 5
        /// units out gives max(40, 60) = 60, 100 units out gives 800. The offset measured before
        /// moving is returned.
        /// </summary>
        private Vector2 FixBounds()
        {
            var offset = GetLocalBoundsOffset();
            if (offset != Vector2.zero)
            {
                var toPosition = Content.localPosition + (Vector3) offset;
                var resultSpeed = Math.Max(offset.magnitude * _offBoundsMult, _minOffBoundsReturnSpeed);

                Content.localPosition = ((Vector2) Content.localPosition).StepTo(toPosition, resultSpeed * Time.deltaTime);
            }

            return offset;
        }

        /// <summary>
        /// Offset that would put content back inside the viewport, measured in viewport space;
        /// disabled axes and in-bounds axes stay zero.
        /// </summary>
        private Vector2 GetLocalBoundsOffset()
        {
            var contentRect = _content.GetBoundsIn(_viewPort);

            var viewportRect = _viewPort.rect;

            var result = Vector2.zero;

            if (Horizontal)
            {
                GetBoundsOffset(contentRect, viewportRect, Axis.X, ref result);
            }

            if (Vertical)
            {
                GetBoundsOffset(contentRect, viewportRect, Axis.Y, ref result);
            }

            return result;
        }

        private void MoveBySpeed()
        {
            if (_speed != Vector2.zero)
            {
                Content.localPosition += (Vector3) _speed * Time.deltaTime;
                _speed = _speed.StepToZero(_frictionAcceleration * Time.deltaTime);
            }
        }

        /// <summary>
        /// The min edge is checked first, so when content is smaller than the viewport the gap at
        /// the min side wins. Viewport min 0 and content min 30 give -30, moving content back by
        /// 30.
        /// </summary>
        private static void GetBoundsOffset(Rect contentRect, Rect viewportRect, Axis axis, ref Vector2 result)
        {
            if (contentRect.min.Get(axis) > viewportRect.min.Get(axis))
            {
                result = result.Set(viewportRect.min.Get(axis) - contentRect.min.Get(axis), axis);
            }
            else
            {
                if (contentRect.max.Get(axis) < viewportRect.max.Get(axis))
                {
                    result = result.Set(viewportRect.max.Get(axis) - contentRect.max.Get(axis), axis);
                }
            }
        }

        private void ResetMotion()
        {
            _speed = Vector2.zero;
        }

        public override void ScrollByWheel(Vector2 offset)
        {
            var boundsOffset = GetLocalBoundsOffset();

            offset = FixWheelOffset(offset, boundsOffset, Axis.X);
            offset = FixWheelOffset(offset, boundsOffset, Axis.Y);

            _speed = offset / Time.deltaTime;
        }

        private Vector2 FixWheelOffset(Vector2 offset, Vector2 boundsOffset, Axis axis)
        {
            // Only wheel movement pushing further out on an out-of-bounds axis is damped, divided
            // by ratio squared with ratio = |out distance| / _wheelOffsetRatio, at least 1: 60
            // units out gives a ninth of the step; 20 or fewer leaves it unchanged.
            if (boundsOffset.Get(axis) != 0 && offset.Get(axis).Sign() != boundsOffset.Get(axis).Sign())
            {
                var ratio = Mathf.Max((boundsOffset.Get(axis) / _wheelOffsetRatio).Abs(), 1);

                offset = offset.Set(offset.Get(axis) / (ratio * ratio), axis);
            }

            return offset;
        }

        public void Stop()
        {
            _speed = Vector2.zero;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            Stop();
        }
    }
}
