/*
 * Rounds the value parsed by the base stepper to a whole number; a null result stays null.
 */
using Assets.Telriren.UnityUtils.UI.Controls.Numeric;
using Telriren.Utils;

namespace Externals.Telriren.UnityUtils.UI.Controls.Numeric
{
    public class IntNumericStepper : NumericStepper
    {
        protected override float? ConvertTextToValue(string text)
        {
            var value = base.ConvertTextToValue(text);
            if (value != null)
                value = value.Value.Round();
            return value;
        }
    }
}
