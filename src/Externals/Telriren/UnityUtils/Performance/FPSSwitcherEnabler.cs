/*
 * Adapts a BackgroundFPSSwitcher's IsEnabled flag to UsingValueBase. GetValue reads the flag, and
 * SetValue writes it, which refreshes the switcher's frame rate when the value changes.
 */
using Externals.Telriren.UnityUtils.Utils;

namespace Externals.Telriren.UnityUtils.Performance
{
    public class FPSSwitcherEnabler : UsingValueBase<BackgroundFPSSwitcher, bool>
    {
        public FPSSwitcherEnabler(BackgroundFPSSwitcher item, bool newValue) : base(item, newValue)
        {
        }

        protected override bool GetValue()
        {
            return Item.IsEnabled;
        }

        protected override void SetValue(bool value)
        {
            Item.IsEnabled = value;
        }
    }
}
