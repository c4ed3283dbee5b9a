/*
 * Adjusts the base export settings panel: dragging each stepper's Label also fires the change
 * listener, both steppers' Max values are cleared after an original-size change, and MP4 is
 * selected on start.
 */
using System;
using Assets.Externals.Telriren.UnityUtils.UnityEditor.Utils;
using Assets.Brabedex.Scripts.Properties.Editing;
using Assets.Telriren.UnityUtils.UI.Controls.Numeric;
using Assets.Telriren.UnityUtils.UnityExtensions;
using UnityEngine;

namespace Brabedex.Scripts.Video
{
	public class BrabedexExportVideoSettings : ExportVideoSettings
	{
		protected override NumericStepper InitializeNumericStepper(Action listener, Transform parent)
		{
			parent.GetComponent<DragValueChanger>("Label").ValueChangeEvent += c =>
			{
				listener();
			};
			
			return base.InitializeNumericStepper(listener, parent);
		}

		protected override void OnOriginalSizeChange()
		{
			base.OnOriginalSizeChange();

			// Runs after the base call, so these nulls are the final values.
			WidthNumericStepper.Max = null;
			HeightNumericStepper.Max = null;
		}

		protected override void Start()
		{
			base.Start();
			Mp4Toggle.Toggle.isOn = true;
		}
	}
}
