/*
 * Builds the template toggle list and keeps the export dialog's preview in sync with the selected
 * TemplateData. Toggles are created in Start from ExportTemplates, and each selection goes through
 * SetTemplateData, which ignores repeats and otherwise refreshes the preview, the settings'
 * original size and the shadow. The custom toggle opens a folder dialog once and then reuses the
 * loaded template; a failed load falls back to the default toggle and shows the error in
 * ExportVideoDialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Assets.Externals.Telriren.UnityUtils.Dialogs;
using Assets.Brabedex.Scripts.Constants;
using Assets.Brabedex.Scripts.Texts;
using Assets.Brabedex.Scripts.UI;
using Assets.Telriren.UnityTools.Behaviour;
using Assets.Telriren.UnityUtils.UI;
using Assets.Telriren.UnityUtils.UnityExtensions;
using Externals.Telriren.UnityUtils.Extensions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Brabedex.Scripts.Video
{
	public class ExportVideoTemplateSelector : BehaviourBase
	{
		private readonly List<TemplateToggle> _toggles = new List<TemplateToggle>();
		
		private TemplateContainer _template;
		private RectTransform _templateShadow;
		private RectTransform _templateView;
		private RectTransform _templateToggles;
		private ModalDialogs _modalDialogs;
		private Vector2 VideoSize
		{
			get
			{
				return _modalDialogs.Root.Workspace.Preview.VideoResolution;
			}
		}
		
		private Button _loadCustomTemplateButton;
		private ToggleParts _customTemplateToggle;
		private TemplateData _customTemplate;
		private TemplateToggle _defaultToggle;
		private ExportVideoSettings _settings;
		private ExportVideoDialog _dialog;
		public TemplateData CurrentTemplate { get; private set; }
		/// <summary>
		/// Set after Start, so OnEnable skips refreshing before templates exist and refreshes on
		/// each later enable.
		/// </summary>
		private bool _started;

		protected override void Awake()
		{
			base.Awake();
			_template = this.GetComponent<TemplateContainer>("TemplateView/TemplateContainer");
			_templateView = (RectTransform) transform.Find("TemplateView");
			_templateShadow = (RectTransform) _templateView.Find("TemplateShadow");
			
			_modalDialogs = GetComponentInParent<ModalDialogs>();
			_settings = this.GetComponent<ExportVideoSettings>("Settings");
			_dialog = GetComponent<ExportVideoDialog>();
			_template.IsWatermarkVisible = DebugConstants.IsWatermarkVisible;
		}

		protected override void Start()
		{
			base.Start();
			LoadTemplates();
			_started = true;
		}


		protected override void OnEnable()
		{
			base.OnEnable();
			if (_started)
			{
				RefreshTemplate();
			}
		}

		public void ShowVideo(string videoPath)
		{
			_template.ShowVideo(videoPath, VideoSize);
		}
		
		/// <summary>
		/// Toggle events fire for both on and off; only a toggle turning on selects its template.
		/// </summary>
		private void OnTemplateToggle(TemplateToggle toggle)
		{
			if (toggle.Toggle.isOn)
			{
				SetTemplateOn(toggle);
			}
		}

		private void SetTemplateOn(TemplateToggle toggle)
		{
			toggle.Toggle.isOn = true;
			SetTemplateData(toggle.Data);
		}

		private void SetTemplateData(TemplateData currentTemplate)
		{
			// Reference comparison: selecting the same TemplateData again skips the refresh.
			if (currentTemplate == CurrentTemplate)
				return;
			CurrentTemplate = currentTemplate;
			RefreshTemplate();
		}

		/// <summary>
		/// The shadow copies the container's position and its size times the x scale; e.g. a
		/// 100x200 template at scale 0.5 gives a 50x100 shadow.
		/// </summary>
		private void RefreshTemplate()
		{
			_template.SetData(CurrentTemplate, VideoSize);
			_settings.OriginalSize = _template.Size;
			_template.RefreshHomography();
			_templateShadow.localPosition = _template.RectTransform.localPosition;
			_templateShadow.SetSizeWithCurrentAnchors(_template.Size * _template.RectTransform.localScale.x);
			_dialog.HideMessages();
		}

		private void LoadTemplates()
		{
			_templateToggles = (RectTransform) transform.Find("TemplateToggles");
			
			_loadCustomTemplateButton = _templateToggles.GetComponent<Button>("LoadCustomTemplateButton");
			_loadCustomTemplateButton.onClick.AddListener(LoadCustomTemplate);
			_customTemplateToggle = _templateToggles.GetComponent<ToggleParts>("CustomTemplateToggle");
			_customTemplateToggle.Toggle.onValueChanged.AddListener(OnCustomTemplate);
			
			var template = _templateToggles.GetComponent<TemplateToggle>("Toggle");
			// Iterates backward and moves each new toggle to the front, so the final order matches
			// the array; index 0 is created last and turned on as the default.
			for (int i = ExportTemplates.Templates.Length - 1; i >= 0; i--)
			{
				var templateData = ExportTemplates.Templates[i];
				
				var itemToggle = template.InstantiateThis(_templateToggles);
				itemToggle.transform.SetAsFirstSibling();
				itemToggle.Data = templateData;

				itemToggle.Toggle.onValueChanged.AddListener((v) =>
				{
					OnTemplateToggle(itemToggle);
				});

				_toggles.Add(itemToggle);
				if (i == 0)
				{
					// The listener is already attached, so turning this on sets CurrentTemplate to
					// the first template.
					itemToggle.Toggle.isOn = true;
					_defaultToggle = itemToggle;
				}
			}
			// The prototype toggle is hidden after cloning so only the generated toggles show.
			template.gameObject.SetActive(false);
		}
		
		private void LoadCustomTemplate()
		{
			DoLoadCustomTemplate().LogExceptions();
		}

		private async Task DoLoadCustomTemplate()
		{
			var folder = await BrabedexFileDialog.OpenFolder(Messages.Dialogs.OpenTemplateFolder);
			if (folder != null)
			{
				// SetTemplateData runs before _customTemplate is stored, so a template that fails
				// to load is never kept for reuse.
				var newTemplate = new TemplateData(string.Empty, folder);
				try
				{
					SetTemplateData(newTemplate);
					_customTemplate = newTemplate;
					_customTemplateToggle.Toggle.isOn = true;
				}
				catch (TemplateException ex)
				{
					ShowError(ex.Message);
				}
				catch (Exception)
				{
					ShowError(Messages.Dialogs.UnknownErrorWhileOpeningTemplate);
				}
			}
			else
			{
				// When the folder dialog returns null, the toggle of the current template is
				// turned back on; a custom template has no entry in _toggles, so then nothing
				// changes.
				var currentToggle = _toggles.FirstOrDefault(t => t.Data == CurrentTemplate);
				if (currentToggle != null)
				{
					SetTemplateOn(currentToggle);
				}
			}
		}

		private void ShowError(string message)
		{
			SetTemplateOn(_defaultToggle);
			_dialog.ShowError(message);
		}

		private void OnCustomTemplate(bool value)
		{
			// Acts only while the default toggle is active in the hierarchy, so changes while the
			// panel is hidden open no folder dialog.
			if (value && _defaultToggle.gameObject.activeInHierarchy)
			{
				if (_customTemplate != null)
				{
					SetTemplateData(_customTemplate);
				}
				else
				{
					LoadCustomTemplate();
				}
			}
		}

		protected override void OnDisable()
		{
			base.OnDisable();
		}
	}
}
