/*
 * Turns normalized state time into seconds: 1.5 plays of a 2-second state give 3.
 */
using UnityEngine;

namespace Assets.Telriren.UnityTools.UnityExtensions {
    public static class AnimatorStateInfoExtensions {
        public static float Time(this AnimatorStateInfo stateInfo) {
            return stateInfo.normalizedTime * stateInfo.length;
        }
    }
}
