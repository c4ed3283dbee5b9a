/*
 * Lowers the frame rate while the application lacks focus. Losing focus sets IsPaused, and while
 * both IsPaused and IsEnabled hold, the target frame rate becomes BackgroundFPS. Each real change
 * to either flag runs RefreshPause, which sets the rate and vsync only outside the editor. Awake
 * turns vsync off so that a target frame rate can take effect.
 */
using Assets.Telriren.UnityTools.Behaviour;
using UnityEngine;

namespace Externals.Telriren.UnityUtils.Performance
{
    public class BackgroundFPSSwitcher : BehaviourBase
    {
        /// <summary>
        /// -1 leaves Unity's default frame rate. A positive value caps the foreground rate and
        /// keeps vsync off in the foreground.
        /// </summary>
        public int ForegroundFPS = -1;
        public int BackgroundFPS = 1;

        private bool _isEnabled = true;
        private bool _isPaused;

        protected override void Awake()
        {
            base.Awake();
            QualitySettings.vSyncCount = 0;
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                // Setting the same value returns early, so RefreshPause runs only on a real
                // change.
                if (_isEnabled == value)
                    return;
                _isEnabled = value;
                RefreshPause();
            }
        }

        public bool IsPaused
        {
            get { return _isPaused; }
            set
            {
                if (_isPaused == value)
                    return;
                _isPaused = value;
                RefreshPause();
            }
        }

        private bool IsFpsLimited
        {
            get { return IsPaused && IsEnabled; }
        }

        private void RefreshPause()
        {
            // In the editor the rate and vsync are left as they are, but OnPauseChanged still
            // runs.
            if (!Application.isEditor)
            {
                Application.targetFrameRate = IsFpsLimited ? BackgroundFPS : ForegroundFPS;
                // Vsync is turned back on in the foreground unless ForegroundFPS is set, which
                // takes effect only with vsync off.
                QualitySettings.vSyncCount = IsFpsLimited || ForegroundFPS > 0 ? 0 : 1;
            }
            OnPauseChanged();
        }

        private void OnPauseChanged()
        {
        }

        protected void OnApplicationFocus(bool hasFocus)
        {
            IsPaused = !hasFocus;
        }
    }
}
