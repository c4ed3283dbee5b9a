/*
 * Slides a notification banner in and out with optional undo. Show opens it, sets the text and
 * restarts the hide timer; the IsOpen setter tweens between the open position and a closed one
 * above it, and on closing deactivates the object via SetAfter on the tween. Update advances the
 * tween and, while open, the timer, whose TryHide closes the view unless the pointer is over it.
 * _showFrame lets HideIfNotJustOpened ignore hide requests in the frame of a Show.
 */
using Assets.Telriren.UnityTools.Behaviour;
using Assets.Telriren.UnityUtils.Extensions;
using Assets.Telriren.UnityUtils.UI;
using Assets.Telriren.UnityUtils.UnityExtensions;
using Assets.Brabedex.Scripts.UI;
using Telriren.Util.Schedule;
using Telriren2D.Effects.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Assets.Brabedex.Scripts.Constants;
using Telriren2D.Effects.Tweening.Properties;
using Telriren2D.Effects.Tween.Easing;

namespace Brabedex.Scripts.Notification
{
    public class NotificationView : RectTransformBehaviour
    {
        public float ShowTime = 5.0f;

        private Vector3 _openPosition;
        private Vector3 _closePosition;
        private bool _isOpen;
        private Tweener _tweener;
        private Text _text;
        private ButtonParts _undoButton;
        private ButtonParts _closeButton;
        private OneActionScheduler _hideScheduler;
        private NotificationPanel _panel;
        /// <summary>
        /// Frame of the latest Show, compared in HideIfNotJustOpened.
        /// </summary>
        private int _showFrame;

        private Workspace Workspace
        {
            get
            {
                return _panel.Workspace;
            }
        }

        protected override void Awake()
        {
            base.Awake();
            _panel = GetComponentInParent<NotificationPanel>();

            _openPosition = RectTransform.localPosition;
            // The closed position is one view-height higher on y than the open one.
            _closePosition = _openPosition.Add(null, RectTransform.GetSize().y, null);

            RectTransform.localPosition = _closePosition;

            IsVisible = false;

            _tweener = new Tweener(this.RectTransform);

            _text = this.GetComponentInChildren<Text>("Text", true);
            _undoButton = this.GetComponentInChildren<ButtonParts>("UndoButton", true);

            // ShowTime is read once here, so changing it after Awake does not change the delay.
            _hideScheduler = new OneActionScheduler(TryHide, ShowTime);

            if (_undoButton != null)
            {
                _undoButton.Initialize();
                _undoButton.Button.onClick.AddListener(OnUndoClick);
            }

            _closeButton = this.GetComponentInChildren<ButtonParts>("CloseButton", true);
            if (_closeButton != null)
            {
                _closeButton.Initialize();
                _closeButton.Button.onClick.AddListener(Hide);
            }
        }

        protected override void Start()
        {
            base.Start();
        }

        public void HideIfNotJustOpened()
        {
            if (_showFrame != Time.frameCount)
            {
                Hide();
            }
        }

        public bool IsOpen
        {
            get
            {
                return _isOpen;
            }
            set
            {
                if (_isOpen != value)
                {
                    _isOpen = value;

                    var position = value ? _openPosition : _closePosition;

                    // Opening shows the object and arms the timer; closing disarms it and turns
                    // off the undo button so it cannot fire during the slide-out.
                    if (value)
                    {
                        IsVisible = true;
                        _hideScheduler.Enabled = true;
                    }

                    // Any running tween is stopped before the new one starts, so a close can
                    // interrupt an opening slide.
                    _tweener.Stop();

                    var time = _isOpen ? EffectConstants.FastTime : EffectConstants.DefaultTime;
                    var tween = _tweener.Start(time).Tween(TransformProperties.LocalPosition, position).Ease(Cubic.EaseInOut);
                    if (!value)
                    {
                        tween.SetAfter(ComponentProperties.IsActive, false);
                        if (_undoButton != null)
                        {
                            _undoButton.Button.interactable = false;
                        }
                        _hideScheduler.Enabled = false;
                    }

                    _hideScheduler.Reset();
                }
            }
        }

        public void Show(string text, bool undoEnabled)
        {
            IsOpen = true;
            // A message shown while the view is already open gets the full ShowTime too.
            _hideScheduler.Enabled = true;
            _hideScheduler.Reset();
            _text.text = text;
            if (_undoButton != null)
            {
                _undoButton.IsVisible = undoEnabled;
                // Re-enabled because closing set the undo button non-interactable.
                _undoButton.Button.interactable = true;
            }

            _showFrame = Time.frameCount;
        }

        private void TryHide()
        {
            _hideScheduler.Enabled = false;
            // While the pointer is over the banner it stays open; the timer is left disabled so
            // Update retries each frame.
            if (!RectTransform.ContainsCurrentMousePoint())
            {
                Hide();
            }
        }

        public void Update()
        {
            _tweener.UpdateWithDeltaTime();
            if (IsOpen)
            {
                _hideScheduler.UpdateWithDeltaTime();
                // After the timer fires it stays disabled, so TryHide runs every frame until the
                // pointer leaves and the banner closes.
                if (!_hideScheduler.Enabled)
                {
                    TryHide();
                }
            }
        }

        private void OnUndoClick()
        {
            // The workspace undo runs first, then the banner closes.
            Workspace.Undo();
            Hide();
        }

        private void Hide()
        {
            IsOpen = false;
        }

        public void ShowCantChangeLayers()
        {
            Show("Can't change layers order while in binding mode", false);
        }
    }
}
