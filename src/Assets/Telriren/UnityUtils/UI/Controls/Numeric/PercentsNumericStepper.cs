namespace Assets.Telriren.UnityUtils.UI.Controls.Numeric
{
	/// <summary>
	/// A fraction shown and typed as percents: 1.25 reads "125%".
	/// </summary>
	public class PercentsNumericStepper : NumericStepper
	{
		protected override float? ConvertTextToValue(string text)
		{
			return base.ConvertTextToValue(text?.Replace("%", string.Empty)) / 100;
		}

		protected override string ConvertValueToText(float value)
		{
			return base.ConvertValueToText(value * 100) + "%";
		}
	}
}
