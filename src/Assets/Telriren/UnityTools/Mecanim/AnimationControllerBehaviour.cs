/*
 * StateMachineBehaviour that stores the Animator and calls the virtual Initialize once, on the
 * first entry into any state. Animator is null until then.
 */
using Assets.Telriren.UnityTools.Util;
using UnityEngine;

namespace Assets.Telriren.UnityTools.Mecanim {
    public abstract class AnimationControllerBehaviour : StateMachineBehaviour {
        readonly Flag _shouldInitialize = new Flag();
        protected Animator Animator { get; private set; }

        public virtual void Initialize() {
        }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
            base.OnStateEnter(animator, stateInfo, layerIndex);
            // Flag starts on and Use turns it off, so later entries skip this block.
            if (_shouldInitialize.Use()) {
                Animator = animator;
                Initialize();
            }
        }
    }
}
