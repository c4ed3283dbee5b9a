using System.Threading.Tasks;
using Assets.Telriren.UnityUtils.UI;
using Assets.Telriren.UnityUtils.UnityExtensions;
using Externals.Brabedex.Common.Scripts.Constants;

namespace Assets.Externals.Telriren.UnityUtils.Dialogs
{
	/// <summary>
	/// A dialog under ModalDialogs, shown alone over its modal background. The yes key calls OnYes;
	/// the cancel key and the cancel button call OnCancel, which hides the dialog.
	/// </summary>
	public abstract class DialogBase : RectTransformBehaviour
	{
		protected ButtonParts CancelButton { get; private set; }

		private ModalDialogs Dialogs => GetComponentInParent<ModalDialogs>();

		protected override void Awake()
		{
			base.Awake();
			CancelButton = this.GetComponent<ButtonParts>("ButtonsBackground/CancelButton");
			InitializeCancelButton();
		}

		protected virtual void InitializeCancelButton()
		{
			CancelButton.Initialize();
			CancelButton.Button.onClick.AddListener(OnCancel);
		}

		/// <summary>
		/// Activates the dialog (Awake runs here on the first show); harmless while it is open.
		/// </summary>
		protected virtual void DoShow()
		{
			gameObject.SetActive(true);
			Dialogs.Open(this);
		}

		public void Hide()
		{
			Dialogs.Close(this);
			gameObject.SetActive(false);
		}

		protected abstract void OnYes();

		protected virtual void OnCancel()
		{
			Hide();
		}

		protected async Task WaitFrames(int frames)
		{
			for (var i = 0; i < frames; i++)
			{
				await NextFrame();
			}
		}

		protected virtual void Update()
		{
			if (CommonControlsConstants.YesKey.IsDown())
			{
				OnYes();
			}
			else if (CommonControlsConstants.CancelKey.IsDown())
			{
				OnCancel();
			}
		}
	}
}
