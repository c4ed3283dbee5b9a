/*
 * Simulates mouse clicks on UI objects in tests. The mouse is first moved to the object's position
 * plus Offset, which gives the object that will receive the events and the screen position. Then
 * pointer down, a wait, pointer up and click are sent to that target while a TestsMousePress for
 * Button is in scope. ClickCount becomes each event's click count. WaitTime, when set, replaces
 * the default wait between down and up.
 */
using System;
using System.Threading.Tasks;
using Assets.Externals.Telriren.UnityUtils.Testing;
using Assets.Externals.Telriren.UnityUtils.Testing.Extensions;
using Assets.Telriren.UnityUtils.UnityConstants;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Externals.Telriren.UnityUtils.Testing.Util
{
    public class TestClicker
    {
        public Vector2 Offset = Vector2.zero;
        public MouseButton Button;
        public int ClickCount = 1;
        public float? WaitTime;

        public Task SimulateClick(Component component)
        {
            return SimulateClick(component.gameObject, ClickCount);
        }

        /// <summary>
        /// Sends a click with count 1 and then one with count 2, so handlers that read clickCount
        /// see the second as a double click.
        /// </summary>
        public async Task SimulateDoubleClick(Component component)
        {
            await SimulateClick(component.gameObject, 1);
            await SimulateClick(component.gameObject, 2);
        }

        public Task SimulateClick(GameObject gameObject)
        {
            return SimulateClick(gameObject, ClickCount);
        }

        private async Task SimulateClick(GameObject gameObject, int clickCount)
        {
            var (target, position) = await MoveTo(gameObject);

            // The press object is disposed at the end of the block even if a wait or an event
            // throws.
            using (new TestsMousePress(Button))
            {
                SimulateMouseEvent(target, position, ExecuteEvents.pointerDownHandler, clickCount);

                if (WaitTime == null)
                    await TestBehaviour.Wait();
                else
                    await TestBehaviour.Wait(WaitTime.Value);

                SimulateMouseEvent(target, position, ExecuteEvents.pointerUpHandler, clickCount);
                SimulateMouseEvent(target, position, ExecuteEvents.pointerClickHandler, clickCount);
            }
        }

        public Task<Tuple<GameObject, Vector2>> MoveTo(Component component)
        {
            return MoveTo(component.gameObject);
        }

        public async Task<Tuple<GameObject, Vector2>> MoveTo(GameObject gameObject)
        {
            return await MoveToPosition(gameObject);
        }

        /// <summary>
        /// Unlike a click, only pointer down is sent with no pointer up, and the press object is
        /// disposed after one wait.
        /// </summary>
        public async Task SimulatePress(GameObject gameObject)
        {
            var (target, position) = await MoveToPosition(gameObject);

            using (new TestsMousePress(Button))
            {
                SimulateMouseEvent(target, position, ExecuteEvents.pointerDownHandler, ClickCount);
                await TestBehaviour.Wait();
            }
        }

        private async Task<Tuple<GameObject, Vector2>> MoveToPosition(GameObject gameObject)
        {
            return await gameObject.MoveMouseToPosition(Offset);
        }

        /// <summary>
        /// Each event gets new PointerEventData, with the target set as the raycast hit and
        /// Time.time as the click time, and is sent straight to the target.
        /// </summary>
        private void SimulateMouseEvent<T>(GameObject target, Vector2 position, ExecuteEvents.EventFunction<T> handler, int clickCount) where T : IEventSystemHandler
        {
            var data = new PointerEventData(EventSystem.current);
            data.position = position;
            data.pressPosition = position;
            data.button = Button;
            data.clickCount = clickCount;
            data.clickTime = Time.time;
            data.pointerCurrentRaycast = new RaycastResult { gameObject = target };

            target.SimulateEvent<T>(data, handler);
        }
    }
}
