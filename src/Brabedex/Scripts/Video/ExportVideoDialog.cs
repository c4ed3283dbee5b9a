/*
 * Runs the video export dialog. It holds a recorded video path, lets the user pick a template and
 * settings, and on Save asks for a target file. It then either converts the source video directly
 * or renders it through the chosen template to an intermediate file before saving. Progress,
 * messages and errors are shown in the dialog while the canvas and Save button are locked during
 * rendering. Closing deletes the source video unless deleteOnClose was false, and cancelling stops
 * a running file save.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Assets.Externals.Telriren.UnityUtils.Dialogs;
using Assets.Externals.Telriren.UnityUtils.Utils;
using Assets.Brabedex.Scripts.Texts;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.UI.Controls;
using Assets.Telriren.UnityTools.UnityExtensions;
using Assets.Telriren.UnityUtils.UI;
using Assets.Telriren.UnityUtils.UI.Utils;
using Assets.Telriren.UnityUtils.UnityExtensions;
using Assets.Telriren.UnityUtils.Utils;
using Externals.Brabedex.Common.Scripts;
using Externals.Telriren.UnityUtils.Extensions;
using Externals.Telriren.UnityUtils.Performance;
using Externals.Telriren.UnityUtils.Threading;
using UIWidgets;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Brabedex.Scripts.Video
{
	public class ExportVideoDialog : DialogBase
	{
		public readonly UnityEvent FileSavedEvent = new UnityEvent();
		
		/// <summary>
		/// Frames waited after the loading bar is shown before RenderTemplate starts rendering.
		/// </summary>
		private const int StartRenderWaitFrames = 5;

		private Vector2 ArtboardSize
		{
			get { return _modalDialogs.Root.Workspace.Current.Properties.ArtboardSize; }
		}
		private ModalDialogs _modalDialogs;
		private string _videoPath;
		private TemplateRenderer _templateRenderer;
		private ExportVideoTemplateSelector _templateSelector;

		private LoadingBar _loading;
		private CanvasGroup _canvasGroup;
		private Text _message;
		private Text _errorText;

		public Button SaveButton { get; private set; }
		public ExportVideoSettings Settings { get; private set; }
		/// <summary>
		/// When set, it is used as the target file instead of opening a save dialog, and it is
		/// cleared after one save.
		/// </summary>
		[NonSerialized] public string TestCaptureFile;
		private bool _deleteVideo = true;
		private ICancelableTask _saveFileTask;

		protected override void Awake()
		{
			base.Awake();
			
			_modalDialogs = GetComponentInParent<ModalDialogs>();
			
			SaveButton = this.GetComponent<Button>("ButtonsBackground/SaveButton");
			SaveButton.onClick.AddListener(OnSaveClick);
			
			_templateRenderer = GetComponent<TemplateRenderer>();
			_templateSelector = GetComponent<ExportVideoTemplateSelector>();
			
			Settings = this.GetComponent<ExportVideoSettings>("Settings");
			Settings.SizeChangeEvent += HideMessages;
			
			_loading = this.GetComponent<LoadingBar>("LoadingBar");
			_loading.IsVisible = false;
			
			_templateRenderer.ProgressEvent += OnRenderProgress;
			
			_canvasGroup = GetComponent<CanvasGroup>();
			_message = this.GetComponent<Text>("Message");
			_errorText = this.GetComponent<Text>("ErrorText");

			this.GetComponent<FitCoordsProcessor>("TemplateView/TemplateContainer").Fit = true;

			HideMessages();
		}


		public void ShowMessage(string message)
		{
			HideMessages();
			_message.text = message;
			_message.gameObject.SetActive(true);
		}

		public void ShowError(string message)
		{
			HideMessages();
			_loading.Hide();
			_errorText.text = message;
			_errorText.gameObject.SetActive(true);
			SetInteractable();
		}

		public void HideMessages()
		{
			_message.gameObject.SetActive(false);
			_errorText.gameObject.SetActive(false);
		}

		protected override void InitializeCancelButton()
		{
			base.InitializeCancelButton();
			CancelButton.Text.text = Messages.Dialogs.Close;
		}

		/// <summary>
		/// async void button handler: cancellation exceptions are swallowed and others logged,
		/// because nothing awaits it.
		/// </summary>
		private async void OnSaveClick()
		{
			await SaveFile().MuteCancelException().LogExceptions();
		}

		private async Task SaveFile()
		{
			try
			{
				await DoSaveFile();
			}
			catch (IOException)  // Not enough space
			{
				ShowError(Messages.Errors.ErrorWhileSavingFile);
			}

			// Raised after every save attempt that doesn't throw past the IOException handler,
			// including when the file dialog is cancelled or an error was shown.
			FileSavedEvent.Invoke();
		}

		private async Task DoSaveFile()
		{
			string fileName = null;

			string extension = Settings.SelectedFormat;
			// Suggests the workspace's current file name with the selected extension; with no
			// current file, the dialog gets a null name.
			if (_modalDialogs.Root.Workspace.FileManager.CurrentFile != null)
			{
				fileName = Path.ChangeExtension(Path.GetFileName(_modalDialogs.Root.Workspace.FileManager.CurrentFile), extension);
			}
			
			fileName = TestCaptureFile ?? await BrabedexFileDialog.SaveFile(fileName, extension);
			TestCaptureFile = null;

			if (fileName != null)
			{
				// Forces the selected extension onto the returned name, e.g. clip.avi with mp4
				// gives clip.mp4.
				fileName = Path.ChangeExtension(fileName, extension);
				await RenderAndSaveFile(fileName);
			}
		}

		private async Task RenderAndSaveFile(string fileName)
		{
			try
			{
				// With no template path and the original size, the source video is converted
				// directly, with no rendering step.
				if (_templateSelector.CurrentTemplate.Path == null && Settings.IsOriginalSize)
				{
					await SaveFinalFile(_videoPath, fileName);
				}
				else
				{
					await RenderTemplate(fileName);
				}

				ShowMessage(Messages.Dialogs.VideoHasBeenSaved);
			}
			catch (UnauthorizedAccessException)
			{
				ShowError(Messages.Dialogs.Errors.ErrorWhileSavingVideoFile);
			}
			catch (IOException) // No disk space available for writing
			{
				ShowError(Messages.Dialogs.Errors.ErrorWhileSavingVideoFile);
			}
		}

		private async Task SaveFinalFile(string existingFile, string fileName)
		{
			_loading.Show();
			_loading.IsInfinite = true;
			ShowMessage(Messages.Dialogs.CreatingXFile.FormatThis(Settings.SelectedFormat.ToUpper()));
			var bitRate = NatCorderCapture.GetBitRate(Settings.Size);
			
			_saveFileTask = _modalDialogs.Root.Workspace.FileManager.SaveVideoFile(existingFile, Settings.SelectedFormat, fileName, bitRate);
			// A null task from SaveVideoFile is skipped, but the message and loading bar are still
			// cleared.
			if (_saveFileTask != null)
			{
				await _saveFileTask.Run();
			}
			_saveFileTask = null;
			HideMessages();
			_loading.Hide();
		}

		private async Task RenderTemplate(string fileName)
		{
			// Dispose of both scopes runs on every exit from this block, including exceptions.
			using (new FPSSwitcherEnabler(_modalDialogs.Root.FpsSwitcher, false))
			using (new CanvasGroupInteractable(_canvasGroup, false))
			{
				ShowMessage(Messages.Dialogs.RenderingTemplate);
				SaveButton.interactable = false;
				_loading.Show();
				_loading.IsInfinite = false;
				_loading.Progress = 0;
				await WaitFrames(StartRenderWaitFrames);
				var resultFile = await _templateRenderer.RenderTemplate(Settings.Size);

				try
				{
					await SaveFinalFile(resultFile, fileName);
				}
				finally
				{
					// The rendered intermediate file is deleted once the final file is written or
					// saving has failed.
					File.Delete(resultFile);
				}
				SaveButton.interactable = true;
				_loading.Hide();
				HideMessages();
			}
		}

		private void OnRenderProgress(float value)
		{
			// The mask is fixed once, on the first progress report after RenderTemplate has reset
			// Progress to 0.
			if (_loading.Progress == 0f)
			{
				_loading.FixMask();
			}

			_loading.Progress = value;
		}

		protected override void OnYes()
		{
		}

		public void Show(string videoPath, bool deleteOnClose = true)
		{
			// Stored before DoShow; OnDisable reads it to decide whether the video file is
			// deleted.
			_deleteVideo = deleteOnClose;
			
			DoShow();
			
			_videoPath = videoPath;
			_templateSelector.ShowVideo(videoPath);
		}

		protected override void OnDisable()
		{
			base.OnDisable();
			
			// Clearing _videoPath after deleting keeps a later disable from deleting it again.
			if (_videoPath != null && _deleteVideo)
			{
				FileUtils.SafeDelete(_videoPath);
				_videoPath = null;
			}
			
			HideMessages();
			// Restores Save, loading bar and canvas state, so a reopened dialog starts interactive
			// even after an interrupted export.
			SetInteractable();
		}

		protected override void OnCancel()
		{
			base.OnCancel();
			// _saveFileTask is non-null only while SaveFinalFile runs, so cancel has an effect
			// only during the final file save.
			_saveFileTask?.TryCancel();
		}

		private void SetInteractable()
		{
			SaveButton.interactable = true;
			_loading.IsVisible = false;
			_canvasGroup.interactable = true;
		}
	}
}
