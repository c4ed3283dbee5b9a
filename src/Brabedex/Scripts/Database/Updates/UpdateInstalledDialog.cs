/*
 * Shows the notes for one installed update and lets the user page to the previous or next entry of
 * a linked chain of UpdateDetails. Show fills the title and text from the given entry and returns
 * a task that completes only when the dialog is disabled. Paging with the Previous and Next
 * buttons calls Show again and reuses the same pending task instead of creating a new one.
 */
using System.Threading.Tasks;
using Assets.Externals.Telriren.UnityUtils.Dialogs;
using Assets.Brabedex.Scripts.Texts;
using Assets.Telriren.UnityTools.UnityExtensions;
using Assets.Telriren.UnityUtils.UnityExtensions;
using Assets.Brabedex.Scripts.Constants;
using Brabedex.Scripts.Utils;
using UnityEngine.UI;

namespace Brabedex.Scripts.Database.Updates
{
	public class UpdateInstalledDialog : DialogBase
	{
		private Text _titleText;
		private Text _updateDetailsText;
		private Button _previousButton;
		private Button _nextButton;
		private UpdateDetails _data;
		private TaskCompletionSource<bool> _completion;

		protected override void Awake()
		{
			base.Awake();
			_updateDetailsText = this.GetComponentInChildren<Text>("UpdateDetailsText", true);
			_titleText = this.GetComponentInChildren<Text>("TitleText", true);

			_previousButton = this.GetComponentInChildren<Button>("PreviousButton", true);
			_nextButton = this.GetComponentInChildren<Button>("NextButton", true);
			_nextButton.onClick.AddListener(OnNextClick);
			_previousButton.onClick.AddListener(OnPreviousClick);
			this.CancelButton.Text.text = Messages.Dialogs.Close;
		}

		private void OnPreviousClick()
		{
			Show(_data.Previous);
		}

		private void OnNextClick()
		{
			Show(_data.Next);
		}

		public Task Show(UpdateDetails data)
		{
			DoShow();
			// An unfinished completion source is reused, so every Show made while paging returns
			// the task the first caller is awaiting.
			_completion = _completion ?? new TaskCompletionSource<bool>();
			_data = data;
			// The entry with no Next is titled with BrabedexConstants.Version instead of its own
			// stored version.
			var version = _data.Next == null ? BrabedexConstants.Version : _data.Version;
			_titleText.text = Messages.Updates.UpdateX.FormatThis(BrabedexUtil.VersionToString(version));
			_updateDetailsText.text = _data.Details;
			_previousButton.interactable = _data.Previous != null;
			_nextButton.interactable =  _data.Next != null;
			return _completion.Task;
		}

		protected override void OnDisable()
		{
			base.OnDisable();
			if (_completion != null)
			{
				_completion.SetResult(true);
				_completion = null;
			}
		}

		protected override void OnYes()
		{
			Hide();
		}

		public Task ShowLast()
		{
			var last = UpdateDetails.LastEntry();
			return Show(last);
		}
	}
}
