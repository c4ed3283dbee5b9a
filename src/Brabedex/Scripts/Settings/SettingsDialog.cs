/*
 * Edits interface scale and maximum video resolution. Awake finds the two steppers by name and
 * subscribes to them, Start loads their values from BrabedexData, and each change writes the new
 * value back to BrabedexData and saves it at once. Only the scale change is applied live, through
 * the scene's DPI adjuster. The dialog has no confirm action, and its cancel button serves as
 * Close.
 */
using Assets.Externals.Telriren.UnityUtils.Dialogs;
using Assets.Brabedex.Scripts.Constants;
using Assets.Brabedex.Scripts.Texts;
using Assets.Telriren.UnityUtils.UI.Controls.Numeric;
using Assets.Telriren.UnityUtils.UnityExtensions;
using Brabedex.Scripts.WorkspaceParts;
using UnityEngine;
using Messages = Assets.Brabedex.Scripts.Texts.Messages;

namespace Brabedex.Scripts.Settings
{
    public class SettingsDialog : DialogBase
    {
        private PercentsNumericStepper _interfaceScaleNumericStepper;
        private BrabedexDPIAdjuster _dpiAdjuster;
        private NumericStepper _videoResolutionNumericStepper;

        protected override void Awake()
        {
            base.Awake();
            _interfaceScaleNumericStepper = this.GetComponent<PercentsNumericStepper>("InterfaceScaleNumericStepper");
            _interfaceScaleNumericStepper.ValueChangeEvent += OnScaleChange;
            _dpiAdjuster = FindObjectOfType<BrabedexDPIAdjuster>();
            _videoResolutionNumericStepper = this.GetComponent<NumericStepper>("VideoResolutionNumericStepper");
            // Resolution is saved only when a change ends, while scale reacts to every value
            // change.
            _videoResolutionNumericStepper.ValueChangeEndEvent += OnVideoResolutionChange;
        }

        protected override void InitializeCancelButton()
        {
            base.InitializeCancelButton();
            CancelButton.Text.text = Messages.Dialogs.Close;
        }

        protected override void Start()
        {
            base.Start();
            // These assignments come after the subscriptions made in Awake, so any change event
            // they raise runs the save handlers.
            _interfaceScaleNumericStepper.Value = BrabedexData.Instance.InterfaceScale;
            _videoResolutionNumericStepper.Value = BrabedexData.Instance.MaxVideoResolution;
        }

        public void Show()
        {
            DoShow();
        }

        protected override void OnYes()
        {
        }

        private void OnScaleChange(NumericStepper stepper)
        {
            BrabedexData.Instance.InterfaceScale = (float)_interfaceScaleNumericStepper.Value;
            BrabedexData.Instance.Save();
            _dpiAdjuster.ApplyScaleFactor();
        }

        private void OnVideoResolutionChange(NumericStepper stepper)
        {
            BrabedexData.Instance.MaxVideoResolution = (float)_videoResolutionNumericStepper.Value;
            BrabedexData.Instance.Save();
        }
    }
}
