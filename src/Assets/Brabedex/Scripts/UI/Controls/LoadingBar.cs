/*
 * Extends the determinate bar from LoadingBarBase with fade-in and fade-out and with an endless
 * "infinite" sweep. One Tweener is bound to the thumb and created during initialization. It runs
 * two independent channels, one for the looping sweep and one for the alpha of the canvas group.
 * Update advances it each frame, so neither the sweep nor a fade moves unless the component
 * updates. Turning infinite mode off stops the sweep and redraws the thumb from Progress.
 */
using Assets.Telriren.UnityTools.UnityExtensions;
using UnityEngine;
using UnityEngine.UI;
using Telriren2D.Effects.Tween.Easing;
using Telriren2D.Effects.Tweening;
using Telriren2D.Effects.Tweening.Properties;
using Assets.Telriren.UnityUtils.Extensions;
using Assets.Telriren.UnityUtils.UnityExtensions;

namespace Assets.Brabedex.Scripts.UI.Controls {
    public class LoadingBar : LoadingBarBase {
        public float EffectTime = 0.3f;

        /// <summary>
        /// Channel ids passed to the tweener, so stopping one channel leaves the other running.
        /// </summary>
        private const int Loading = 1;
        private const int ShowHide = 2;
        /// <summary>
        /// During the sweep the thumb is half as wide as the bounds.
        /// </summary>
        private const float InfiniteSizeMult = 0.5f;
        /// <summary>
        /// Period passed to RepeatForever for each sweep.
        /// </summary>
        private const float InfinitePeriod = 2;
        private bool _isInfinite;
        private Tweener _tweener;
        private CanvasGroup _canvasGroup;

        public bool IsInfinite {
            get { return _isInfinite; }
            set {
                if (_isInfinite != value) {
                    _isInfinite = value;
                    if (_isInfinite) {
                        RestartInfinite();
                    } else {
                        _tweener.Stop(Loading);
                        RefreshProgress();
                    }
                }
            }
        }

        public override bool IsVisible {
            get {
                return base.IsVisible;
            }
            set {
                // The sweep is restarted only when the bar goes from hidden to visible, so a bar
                // that is already visible keeps its running loop.
                if (!IsVisible && value && IsInfinite) {
                    RestartInfinite();
                }
                base.IsVisible = value;
            }
        }

        private void RestartInfinite() {
            // Initialize comes first so that _tweener and the thumb exist even when this runs
            // before Awake.
            Initialize();
            _tweener.Stop(Loading);
            // With bounds 200 wide the thumb becomes 100 wide, starts at x = -100 and tweens to
            // -100 + 200 + 100 = 200, fully past the right edge.
            Thumb.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, InfiniteSizeMult * Bounds.rect.width);
            Thumb.SetLocalPosition(x: -Thumb.rect.width);
            var to = Thumb.localPosition.Add(x: Bounds.rect.width + Thumb.rect.width);
            // Thumb.localPosition is read when this line runs, so SetAfter puts the thumb back at
            // the start position for each repeat.
            _tweener.RepeatForever(InfinitePeriod, Loading, null)
                .Tween(TransformProperties.LocalPosition, to, Cubic.EaseInOut)
                .SetAfter(TransformProperties.LocalPosition, Thumb.localPosition);
        }

        public void Show() {
            IsVisible = true;
            TweenAlpha(1);
        }

        public void Hide() {
            TweenAlpha(0)
                .SetAfter(ComponentProperties.IsActive, false);
        }

        private TweenObject TweenAlpha(int value) {
            Initialize();
            // Stopping the fade channel first lets a Show during a running Hide, or the reverse,
            // take over from the current alpha.
            _tweener.Stop(ShowHide);
            return _tweener.Start(EffectTime, ShowHide, _canvasGroup)
                .Tween(CanvasGroupProperties.Alpha, value);
        }

        protected override void Awake() {
            base.Awake();
            Initialize();
        }

        /// <summary>
        /// Switching the RectMask2D off and back on makes Unity apply the mask again; this throws
        /// if the component is missing.
        /// </summary>
        public void FixMask() {
            var mask = GetComponent<RectMask2D>();
            mask.enabled = false;
            mask.enabled = true;
        }

        protected override void DoInitialize() {
            base.DoInitialize();
            _tweener = new Tweener(Thumb);
            _canvasGroup = gameObject.ForceComponent<CanvasGroup>();
        }

        /// <summary>
        /// The tweener only advances here, once per frame.
        /// </summary>
        public void Update() {
            _tweener.UpdateWithDeltaTime();
        }
    }
}
