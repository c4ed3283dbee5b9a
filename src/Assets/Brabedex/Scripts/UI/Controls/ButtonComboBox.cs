using UIWidgets;

namespace Assets.Brabedex.Scripts.UI.Controls
{
	/// <summary>
	/// A combo box shown as a button with the selected value.
	/// </summary>
	public class ButtonComboBox : ComboBox
	{
	}
}
