/*
 * One-shot latch: Use returns true once and switches the flag off, and SetOn rearms it.
 */
using System;

namespace Assets.Telriren.UnityTools.Util {
    public class Flag {
        public readonly Action SetOnAction;
        public bool IsOn {get; private set;}
        
        public Flag(bool isOn = true) { 
            IsOn = isOn;
            // Each method-group conversion makes a new delegate, so this one stored instance can
            // be added to an event and later removed from it.
            SetOnAction = SetOn;
        }

        public bool Use() {
            if(IsOn) {
                IsOn = false;
                return true;
            }
            return false;
        }

        public void SetOn() {
            IsOn = true;
        }
    }
}
