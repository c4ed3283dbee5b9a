// Stand-in for Unity's InputField: text shown in textComponent (placeholder while empty), focus follows selection,
// and while focused it takes Input.inputString each frame ('\b' or Backspace deletes, '\n'/'\r' or Return ends a
// single line edit or adds a line) and Delete; Escape restores the text and ends the edit. The caret stays where
// typing left it (no arrow keys); focusing selects the whole text, so typing replaces it, as in Unity. The caret
// does not blink; a focused field, and one in the frame it loses focus, gets Rebuild(LatePreRender) in LateUpdate.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class InputField : Selectable, IUpdateSelectedHandler, ISubmitHandler
	{
		public enum LineType
		{
			SingleLine,
			MultiLineNewline
		}

		[SerializeField]
		protected Text m_TextComponent;
		[SerializeField]
		private string _text = "";

		public Graphic placeholder;
		public LineType lineType;
		public bool readOnly;
		public int caretWidth = 1;
		public Color caretColor = new Color(0.2f, 0.2f, 0.2f, 1);
		public Color selectionColor = new Color(0.66f, 0.81f, 1, 0.75f);
		public bool shouldHideMobileInput = true;
		public UnityEvent<string> onValueChanged = new UnityEvent<string>();
		public UnityEvent<string> onEndEdit = new UnityEvent<string>();

		// The caret and the other end of the selection, as indices into text.
		protected int caretPositionInternal;
		protected int caretSelectPositionInternal;
		protected int m_DrawStart;
		protected bool m_CaretVisible;
		protected UIVertex[] m_CursorVerts;
		private Mesh _mesh;
		private bool _rebuiltFocused;

		private bool _awoken;
		private bool _focused;
		private string _original = "";

		public Text textComponent
		{
			get => m_TextComponent;
			set
			{
				m_TextComponent = value;
				UpdateLabel();
			}
		}

		/// <summary>Setting raises onValueChanged when the text changes; once awake, the text is validated first.</summary>
		public string text
		{
			get => _text;
			set => SetText(value);
		}

		public bool isFocused => _focused;

		protected Mesh mesh => _mesh = _mesh ?? new Mesh();

		public virtual void Rebuild(CanvasUpdate update)
		{
		}

		protected virtual void LateUpdate()
		{
			if (_focused || _rebuiltFocused)
			{
				_rebuiltFocused = _focused;
				Rebuild(CanvasUpdate.LatePreRender);
			}
		}

		protected override void Awake()
		{
			base.Awake();
			_awoken = true;
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			UpdateLabel();
		}

		protected override void OnDisable()
		{
			DeactivateInputField();
			base.OnDisable();
		}

		private void SetText(string value)
		{
			value ??= "";
			if (_awoken && lineType == LineType.SingleLine)
				value = value.Replace("\n", "").Replace("\t", "");
			if (value == _text)
				return;
			_text = value;
			caretPositionInternal = Math.Min(caretPositionInternal, value.Length);
			caretSelectPositionInternal = Math.Min(caretSelectPositionInternal, value.Length);
			UpdateLabel();
			onValueChanged.Invoke(value);
		}

		private void UpdateLabel()
		{
			if (m_TextComponent != null)
				m_TextComponent.text = _text;
			if (placeholder != null)
				placeholder.enabled = _text.Length == 0;
		}

		public void ActivateInputField()
		{
			if (_focused || !IsActive() || !IsInteractable())
				return;
			_focused = true;
			m_CaretVisible = true;
			_original = _text;
			caretPositionInternal = _text.Length;
			caretSelectPositionInternal = 0;
			if (EventSystem.current != null)
				EventSystem.current.SetSelectedGameObject(gameObject);
		}

		public void DeactivateInputField()
		{
			if (!_focused)
				return;
			_focused = false;
			caretSelectPositionInternal = caretPositionInternal;
			onEndEdit.Invoke(_text);
		}

		public override void OnSelect(BaseEventData eventData)
		{
			base.OnSelect(eventData);
			ActivateInputField();
		}

		public override void OnDeselect(BaseEventData eventData)
		{
			DeactivateInputField();
			base.OnDeselect(eventData);
		}

		public override void OnPointerDown(PointerEventData eventData)
		{
			var wasFocused = _focused;
			base.OnPointerDown(eventData);
			if (wasFocused)
				caretPositionInternal = caretSelectPositionInternal = _text.Length;
			else if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject)
				ActivateInputField();
		}

		public virtual void OnSubmit(BaseEventData eventData) => ActivateInputField();

		public virtual void OnUpdateSelected(BaseEventData eventData)
		{
			if (!_focused)
				return;
			eventData.Use();
			var typed = Input.inputString ?? "";
			if (Input.GetKeyDown(KeyCode.Backspace) && typed.IndexOf('\b') < 0)
				typed += "\b";
			if ((Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)) && typed.IndexOfAny(new[] { '\n', '\r' }) < 0)
				typed += "\n";
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				SetText(_original);
				DeactivateInputField();
				return;
			}
			if (Input.GetKeyDown(KeyCode.Delete))
				Delete(0, 1);
			foreach (var c in typed)
			{
				if (c == '\b')
					Delete(-1, 0);
				else if ((c == '\n' || c == '\r') && lineType != LineType.MultiLineNewline)
				{
					DeactivateInputField();
					return;
				}
				else if (c >= ' ' || c == '\n' || c == '\r')
					Replace(c == '\r' ? "\n" : c.ToString());
			}
		}

		// Deletes the selection, or else the characters from caret+before to caret+after.
		private void Delete(int before, int after)
		{
			if (caretPositionInternal == caretSelectPositionInternal)
			{
				caretSelectPositionInternal = Math.Max(0, caretPositionInternal + before);
				caretPositionInternal = Math.Min(_text.Length, caretPositionInternal + after);
			}
			Replace("");
		}

		private void Replace(string value)
		{
			if (readOnly)
				return;
			var start = Math.Min(Math.Min(caretPositionInternal, caretSelectPositionInternal), _text.Length);
			var end = Math.Min(Math.Max(caretPositionInternal, caretSelectPositionInternal), _text.Length);
			var result = _text.Substring(0, start) + value + _text.Substring(end);
			caretPositionInternal = caretSelectPositionInternal = start + value.Length;
			SetText(result);
		}
	}
}
