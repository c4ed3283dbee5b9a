/*
 * Turns on every direct child in Awake; grandchildren keep their own active flags.
 */
using Assets.Telriren.UnityTools.Behaviour;
using UnityEngine;

namespace Assets.Externals.Telriren.UnityUtils.Initialization {
    public class ShowChildren : BehaviourBase {
        protected override void Awake() {
            base.Awake();
            foreach (Transform c in transform) {
                c.gameObject.SetActive(true);
            }
        }
    }
}
