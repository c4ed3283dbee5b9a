/*
 * Simulates a mouse drag in tests as steps that must run in order. StartDrag moves the mouse,
 * finds the object under it and sends pointer down, begin drag and one drag event. DragBy, DragTo
 * or DoDrag then move the cursor and send further drag events. EndDrag sends pointer up and end
 * drag and disposes the press. Every event goes to the object found at the start and shares one
 * PointerEventData; only its position changes as the drag goes on. Drag runs all three steps with
 * the stored Offset.
 */
using System;
using System.Threading.Tasks;
using Assets.Externals.Telriren.UnityUtils.Testing;
using Assets.Externals.Telriren.UnityUtils.Testing.Extensions;
using Assets.Telriren.UnityUtils.UnityConstants;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Externals.Telriren.UnityUtils.Testing.Util
{
    public class TestDragger
    {
        public Vector2 MousePosition;
        public Vector2 Offset;
        public MouseButton Button;

        private TestsMousePress _mousePress;
        private PointerEventData _data;
        private GameObject _startTarget;

        public TestDragger(Component component, Vector2 offset, MouseButton button, bool useScaleFactor = true)
        {
            MousePosition = component.gameObject.GetClickPosition();
            // The offset is multiplied by the parent CanvasScaler's scale factor: with factor 2,
            // an offset of (10, 0) becomes (20, 0).
            if (useScaleFactor)
                offset *= component.GetComponentInParent<CanvasScaler>().scaleFactor;
            Offset = offset;
            Button = button;
        }

        public TestDragger(Component component, MouseButton button)
        {
            MousePosition = component.gameObject.GetClickPosition();
            Button = button;
        }

        public TestDragger(Vector2 mousePosition, Vector2 offset, MouseButton button)
        {
            MousePosition = mousePosition;
            Offset = offset;
            Button = button;
        }

        public async Task Drag()
        {
            await StartDrag();
            await DoDrag();
            await EndDrag();
        }

        /// <summary>
        /// Needs StartDrag first, because it uses the target, event data and press set up there.
        /// </summary>
        public async Task EndDrag()
        {
            _startTarget.SimulateEvent(_data, ExecuteEvents.pointerUpHandler);
            _startTarget.SimulateEvent(_data, ExecuteEvents.endDragHandler);

            _mousePress.Dispose();
            await TestBehaviour.WaitLonger();
        }

        public async Task DoDrag()
        {
            await DragBy(Offset);
        }

        /// <summary>
        /// The component's click position becomes the new MousePosition, so a later DragBy
        /// continues from there.
        /// </summary>
        public async Task DragTo(Component component)
        {
            MousePosition = component.gameObject.GetClickPosition();
            await DragTo(MousePosition);
        }

        public async Task StartDrag()
        {
            await TestingGameObjectExtensions.MoveMouseToPosition(MousePosition);
            _startTarget = TestingGameObjectExtensions.GetClickTarget(MousePosition);
            _data = new PointerEventData(EventSystem.current);
            _data.position = MousePosition;
            _data.pressPosition = MousePosition;
            _data.button = Button;
            _mousePress = new TestsMousePress(Button);

            var dragHandler = _startTarget.GetComponentInParent<IBeginDragHandler>();
            _startTarget.SimulateEvent(_data, ExecuteEvents.pointerDownHandler);
            _startTarget.SimulateEvent(_data, ExecuteEvents.beginDragHandler);
            _startTarget.SimulateEvent(_data, ExecuteEvents.dragHandler);

            await TestBehaviour.Wait();
        }

        public Task DragBy(float x = 0, float y = 0)
        {
            return DragBy(new Vector2(x, y));
        }

        public async Task DragBy(Vector2 offset)
        {
            // Offsets add up across calls: from (100, 50), two DragBy(5, 0) calls end at (110,
            // 50).
            MousePosition += offset;
            await DragTo(MousePosition);
        }

        private async Task DragTo(Vector2 endPosition)
        {
            _data.position = endPosition;
            MouseSimulation.MoveCursor(endPosition);
            _startTarget.SimulateEvent(_data, ExecuteEvents.dragHandler);

            await TestBehaviour.Wait();
        }
    }
}
