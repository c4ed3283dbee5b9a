/*
 * Turns the pointer down, up and click callbacks of the Unity EventSystem on this object into C#
 * events. Dispatch does nothing when an event has no subscribers, so unhandled clicks cause no
 * error. Unity only sends these callbacks when an EventSystem and a raycast target are present.
 */
using System;
using Assets.Telriren.UnityTools.UnityExtensions;
using Assets.Telriren.UnityUtils.UI;
using UnityEngine.EventSystems;

namespace Assets.Externals.Telriren.UnityUtils.Events {
    public class ClickEvents : RectTransformBehaviour,
        IPointerDownHandler, IPointerUpHandler, IPointerClickHandler {
        public event Action<PointerEventData> DownEvent;
        public event Action<PointerEventData> UpEvent;
        public event Action<PointerEventData> ClickEvent;

        public void OnPointerDown(PointerEventData eventData) {
            DownEvent.Dispatch(eventData);
        }

        public void OnPointerUp(PointerEventData eventData) {
            UpEvent.Dispatch(eventData);
        }

        public void OnPointerClick(PointerEventData eventData) {
            ClickEvent.Dispatch(eventData);
        }
    }
}
