/*
 * Turns on every direct child in Awake and turns them off again in Start. Unity wakes objects as
 * they become active, so the children can initialize before they are hidden. Subclasses can
 * override HideChildren to change what gets hidden.
 */
using Assets.Telriren.UnityTools.Behaviour;
using UnityEngine;

namespace Assets.Externals.Telriren.UnityUtils.Initialization {
    public class InitializeAndHideChildren : BehaviourBase {
        protected override void Awake() {
            base.Awake();
            SetChildrenActive(true);
        }

        protected override void Start() {
            base.Start();
            HideChildren();
        }

        protected virtual void HideChildren() {
            SetChildrenActive(false);
        }

        private void SetChildrenActive(bool value) {
            foreach (Transform c in transform) {
                c.gameObject.SetActive(value);
            }
        }
    }
}
