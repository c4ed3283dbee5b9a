/*
 * Holds the export's width and height steppers and format toggle, which Awake finds by child name.
 * Setting OriginalSize drops both caps, fills in the size, then calls OnOriginalSizeChange, which
 * by default caps each stepper at that size. Subclasses may override that and the stepper setup.
 * Each stepper value change raises SizeChangeEvent.
 */
using System;
using Assets.Brabedex.Scripts.Constants;
using Assets.Telriren.UnityTools.Behaviour;
using Assets.Telriren.UnityTools.UnityExtensions;
using Assets.Telriren.UnityUtils.UI;
using Assets.Telriren.UnityUtils.UI.Controls.Numeric;
using Assets.Telriren.UnityUtils.UnityExtensions;
using UnityEngine;

namespace Brabedex.Scripts.Video
{
	/// <summary>
	/// The exported video's size (rows `Width` and `Height`, each a `Label` and a `NumericStepper`)
	/// and format (`Mp4Toggle`, else GIF).
	/// </summary>
	public class ExportVideoSettings : BehaviourBase
	{
		private Vector2 _originalSize;

		public event Action SizeChangeEvent;

		protected NumericStepper WidthNumericStepper { get; private set; }
		protected NumericStepper HeightNumericStepper { get; private set; }
		protected ToggleParts Mp4Toggle { get; private set; }

		public string SelectedFormat => Mp4Toggle.Toggle.isOn ? BrabedexFileConstants.VideoExtension : BrabedexFileConstants.GifExtension;

		/// <summary>
		/// An empty stepper counts as 0, so a cleared field gives a side of zero.
		/// </summary>
		public Vector2 Size => new Vector2(WidthNumericStepper.Value ?? 0, HeightNumericStepper.Value ?? 0);

		/// <summary>
		/// Compares with the last OriginalSize set, which is (0, 0) before any set.
		/// </summary>
		public bool IsOriginalSize => Size == _originalSize;

		public Vector2 OriginalSize
		{
			set
			{
				_originalSize = value;
				// Caps from the previous original size are dropped before the new values go in,
				// and OnOriginalSizeChange puts caps back afterwards.
				WidthNumericStepper.Max = null;
				HeightNumericStepper.Max = null;
				WidthNumericStepper.Value = value.x;
				HeightNumericStepper.Value = value.y;
				OnOriginalSizeChange();
			}
		}

		protected override void Awake()
		{
			base.Awake();
			WidthNumericStepper = InitializeNumericStepper(OnSizeChange, transform.Find("Width"));
			HeightNumericStepper = InitializeNumericStepper(OnSizeChange, transform.Find("Height"));
			Mp4Toggle = this.GetComponent<ToggleParts>("Mp4Toggle");
		}

		/// <summary>
		/// The size is at most the original size.
		/// </summary>
		protected virtual void OnOriginalSizeChange()
		{
			WidthNumericStepper.Max = _originalSize.x;
			HeightNumericStepper.Max = _originalSize.y;
		}

		protected virtual NumericStepper InitializeNumericStepper(Action listener, Transform parent)
		{
			var stepper = parent.GetComponent<NumericStepper>("NumericStepper");
			// The stepper passed to the handler is ignored, so width and height both reach the
			// same listener.
			stepper.ValueChangeEvent += s => listener();
			return stepper;
		}

		private void OnSizeChange()
		{
			SizeChangeEvent.Dispatch();
		}
	}
}
