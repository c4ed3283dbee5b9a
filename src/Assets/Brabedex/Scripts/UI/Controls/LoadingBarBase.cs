/*
 * Base for a horizontal progress bar. On initialization it finds a descendant named "Thumb" and
 * uses that child's parent as the bounds. Each change to Progress redraws the bar: the thumb is
 * placed at x 0 and its width is set to Progress times the bounds width.
 */
using Assets.Telriren.UnityTools.UnityExtensions;
using Assets.Telriren.UnityUtils.UI;
using UnityEngine;

namespace Assets.Brabedex.Scripts.UI.Controls {
    public abstract class LoadingBarBase : RectTransformBehaviour {
        protected RectTransform Thumb { get; private set; }
        protected RectTransform Bounds { get; private set; }

        protected override void Awake() {
            base.Awake();
            Initialize();
        }

        private float _progress;
        public float Progress {
            get { return _progress; }
            set {
                // Redraws only when the value changes.
                if (_progress != value) {
                    _progress = value;
                    RefreshProgress();
                }
            }
        }

        protected void RefreshProgress() {
            Thumb.SetLocalPosition(x: 0f);
            // For example a Progress of 0.25 in bounds 400 wide gives a thumb 100 wide.
            Thumb.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _progress * Bounds.rect.width);
        }

        protected override void DoInitialize() {
            base.DoInitialize();
            // A missing "Thumb" child or one that is not a RectTransform fails here.
            Thumb = (RectTransform)transform.FindDeepChild("Thumb");
            Bounds = (RectTransform)Thumb.parent;
            RefreshProgress();
        }
    }
}
