/*
 * Gathers the import options from a scale-factor combo box and three toggles and packs them into a
 * SketchContext. Awake finds the child controls by name, Start fills the combo box, and
 * GetSketchContext reads their state when a sync begins, so it expects both Awake and Start to
 * have run first.
 */
using Assets.Brabedex.Scripts.UI.Controls;
using Assets.Telriren.UnityTools.Behaviour;
using Assets.Telriren.UnityUtils.UI;
using Assets.Telriren.UnityUtils.UnityExtensions;
using UIWidgets;
using UnityEngine.UI;

namespace Brabedex.Scripts.SketchImport.UI
{
	public class ImportFromSketchView : BehaviourBase
	{
		/// <summary>
		/// Index n in this list maps to scale factor n+1 in GetSketchContext, so the order must
		/// match.
		/// </summary>
		static readonly string[] ScaleFactors = new[] {"x1", "x2", "x3"};

        ButtonComboBox _scaleFactorComboBox;
        ToggleParts _onlySelectedArtboardsToggle;
        ToggleParts _rasterizeTextsToggle;
        ToggleParts _resizeArtboardsToggle;

        protected override void Awake()
        {
            base.Awake();

            _scaleFactorComboBox = this.GetComponentInChildren<ButtonComboBox>("ScaleFactorCombobox", true);
			_onlySelectedArtboardsToggle = this.GetComponentInChildren<ToggleParts>("OnlySelectedArtboardsToggle", true);
			_rasterizeTextsToggle = this.GetComponentInChildren<ToggleParts>("RasterizeTextsToggle", true);
			_resizeArtboardsToggle = this.GetComponentInChildren<ToggleParts>("ResizeArtboardsToggle", true);
		}

		protected override void Start()
		{
			base.Start();

			_scaleFactorComboBox.DataSource = ScaleFactors.ToObservableList(true);
			// Selecting index 0 makes "x1" the default entry, which GetSketchContext turns into
			// scale factor 1.
			_scaleFactorComboBox.SelectedIndex = 0;
		}

		public SketchContext GetSketchContext()
		{
			// SelectedIndex is zero-based, so 1 is added to get the scale factor.
			return new SketchContext(_scaleFactorComboBox.SelectedIndex + 1, _onlySelectedArtboardsToggle.Toggle.isOn, _rasterizeTextsToggle.Toggle.isOn, _resizeArtboardsToggle.Toggle.isOn);
		}
	}
}
