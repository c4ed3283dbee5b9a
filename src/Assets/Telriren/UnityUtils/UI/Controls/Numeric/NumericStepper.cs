using System;
using System.Globalization;
using Assets.Telriren.UnityTools.UnityExtensions;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Telriren.UnityUtils.UI.Controls.Numeric
{
	/// <summary>
	/// A number typed in an InputField, optionally stepped by `UpButton` and `DownButton` children.
	/// The value is kept between Min and Max; text that is not a number is replaced by the last value
	/// when the edit ends.
	/// </summary>
	public class NumericStepper : RectTransformBehaviour
	{
		public float Step = 1;

		private InputField _input;
		private float? _value;
		[SerializeField] private float? _min;
		private float? _max;
		private float? _endValue;
		private bool _isSettingText;

		/// <summary>
		/// Raised on each change of Value, also while typing.
		/// </summary>
		public event Action<NumericStepper> ValueChangeEvent;

		/// <summary>
		/// Raised when a change is complete: the edit ended, a step was made or Value was set.
		/// Raised once per new value.
		/// </summary>
		public event Action<NumericStepper> ValueChangeEndEvent;

		public float? Value
		{
			get { return _value; }
			set
			{
				Initialize();
				SetValue(value);
				EndChange();
			}
		}

		/// <summary>
		/// Lower limit of Value; null means no limit.
		/// </summary>
		public float? Min
		{
			get { return _min; }
			set
			{
				_min = value;
				if (_value != null && Clamp(_value) != _value)
				{
					Value = _value;
				}
			}
		}

		/// <summary>
		/// Upper limit of Value; null means no limit.
		/// </summary>
		public float? Max
		{
			get { return _max; }
			set
			{
				_max = value;
				if (_value != null && Clamp(_value) != _value)
				{
					Value = _value;
				}
			}
		}

		protected override void Awake()
		{
			base.Awake();
			Initialize();
		}

		protected override void DoInitialize()
		{
			base.DoInitialize();
			_input = GetComponentInChildren<InputField>(true);
			_input.onValueChanged.AddListener(OnTextChange);
			_input.onEndEdit.AddListener(OnEndEdit);
			InitializeStepButton("UpButton", 1);
			InitializeStepButton("DownButton", -1);
		}

		private void InitializeStepButton(string name, float direction)
		{
			var child = transform.Find(name);
			var button = child != null ? child.GetComponent<Button>() : null;
			if (button != null)
			{
				button.onClick.AddListener(() => Value = (_value ?? 0) + direction * Step);
			}
		}

		/// <summary>
		/// Null for text that is not a number.
		/// </summary>
		protected virtual float? ConvertTextToValue(string text)
		{
			float value;
			if (text != null && float.TryParse(text.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
			{
				return value;
			}
			return null;
		}

		protected virtual string ConvertValueToText(float value)
		{
			return value.ToString("0.###", CultureInfo.InvariantCulture);
		}

		private float? Clamp(float? value)
		{
			if (value != null && _min != null && value < _min)
			{
				return _min;
			}
			return value != null && _max != null && value > _max ? _max : value;
		}

		private void SetValue(float? value)
		{
			value = Clamp(value);
			if (_value != value)
			{
				_value = value;
				ValueChangeEvent.Dispatch(this);
			}
		}

		private void EndChange()
		{
			RefreshText();
			if (_endValue != _value)
			{
				_endValue = _value;
				ValueChangeEndEvent.Dispatch(this);
			}
		}

		private void RefreshText()
		{
			_isSettingText = true;
			try
			{
				_input.text = _value == null ? string.Empty : ConvertValueToText(_value.Value);
			}
			finally
			{
				_isSettingText = false;
			}
		}

		private void OnTextChange(string text)
		{
			if (_isSettingText)
			{
				return;
			}
			var value = ConvertTextToValue(text);
			if (value != null)
			{
				SetValue(value);
			}
		}

		private void OnEndEdit(string text)
		{
			var value = ConvertTextToValue(text);
			if (value != null)
			{
				SetValue(value);
			}
			EndChange();
		}
	}
}
