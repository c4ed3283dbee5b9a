/*
 * Animator helpers that read layer 0 only: whether a named state has played through, and the clip
 * names of the current or next state.
 */
using UnityEngine;

namespace Assets.Telriren.UnityTools.Mecanim {
    public static class AnimatorExtensions {
        public static bool IsAnimationFinished(this Animator animator, string animationName) {
            var info = animator.GetCurrentAnimatorStateInfo(0);
            // normalizedTime counts whole plays, so a looping state also reports finished once its
            // first loop ends.
            return info.IsName(animationName) && info.normalizedTime >= 1;
        }

        public static string GetCurrentAnimationName(this Animator animator) {
            var info = animator.GetCurrentAnimatorClipInfo(0);
            return GetName(info);
        }

        public static string GetNextAnimationName(this Animator animator) {
            var info = animator.GetNextAnimatorClipInfo(0);
            return GetName(info);
        }

        /// <summary>
        /// Gives null when no clip is playing; when clips are blended it gives the first clip's
        /// name.
        /// </summary>
        private static string GetName(AnimatorClipInfo[] info) {
            if (info.Length == 0) {
                return null;
            }
            return info[0].clip.name;
        }
    }
}
