/*
 * A message dialog whose cancel button reads OK; the yes key, the cancel key and the button each
 * close it.
 */
using Assets.Brabedex.Scripts.Texts;
using Assets.Telriren.UnityUtils.UnityExtensions;
using UnityEngine.UI;

namespace Assets.Externals.Telriren.UnityUtils.Dialogs
{
	/// <summary>
	/// A message with an OK button.
	/// </summary>
	public class ErrorDialog : DialogBase
	{
		private Text _message;

		protected override void Awake()
		{
			base.Awake();
			_message = this.GetComponent<Text>("Message");
		}

		protected override void InitializeCancelButton()
		{
			base.InitializeCancelButton();
			CancelButton.Text.text = Messages.OK;
		}

		public void Show(string message)
		{
			// DoShow must come first: the first show activates the object and runs Awake, which
			// finds the message text.
			DoShow();
			_message.text = message;
		}

		protected override void OnYes()
		{
			Hide();
		}
	}
}
