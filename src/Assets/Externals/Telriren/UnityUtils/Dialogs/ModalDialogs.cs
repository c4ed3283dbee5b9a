using Assets.Brabedex.Scripts.UI;
using Assets.Telriren.UnityTools.Behaviour;

namespace Assets.Externals.Telriren.UnityUtils.Dialogs
{
	/// <summary>
	/// Parent of the dialogs: shows one at a time over the `Background` child, which blocks the
	/// pointer from the window below.
	/// </summary>
	public class ModalDialogs : BehaviourBase
	{
		private DialogBase _current;

		public Root Root => GetComponentInParent<Root>();

		public ErrorDialog ErrorDialog => GetComponentInChildren<ErrorDialog>(true);

		public void Hide()
		{
			if (_current != null)
			{
				_current.Hide();
			}
		}

		internal void Open(DialogBase dialog)
		{
			if (_current != dialog)
			{
				Hide();
				_current = dialog;
			}
			transform.Find("Background").gameObject.SetActive(true);
		}

		internal void Close(DialogBase dialog)
		{
			if (_current == dialog)
			{
				_current = null;
				transform.Find("Background").gameObject.SetActive(false);
			}
		}
	}
}
