// Stand-in for Unity's Selectable, Button, Toggle and ToggleGroup: selection through the EventSystem, clicks and
// submits act, no visual transitions.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour, IPointerDownHandler, ISelectHandler, IDeselectHandler
	{
		[SerializeField]
		private bool _interactable = true;

		public bool interactable
		{
			get => _interactable;
			set
			{
				_interactable = value;
				if (!value && IsActive() && EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject)
					EventSystem.current.SetSelectedGameObject(null);
			}
		}

		/// <summary>Interactable, and so are the canvas groups above, up to one that ignores its parents.</summary>
		public virtual bool IsInteractable()
		{
			if (!_interactable)
				return false;
			for (var t = transform; t != null; t = t.parent)
			{
				var group = t.GetComponent<CanvasGroup>();
				if (group == null || !group.enabled)
					continue;
				if (!group.interactable)
					return false;
				if (group.ignoreParentGroups)
					break;
			}
			return true;
		}

		public virtual void Select()
		{
			if (IsActive() && EventSystem.current != null)
				EventSystem.current.SetSelectedGameObject(gameObject);
		}

		/// <summary>
		/// Selects on any left press of an interactable selectable. Unity's Selectable also needs a
		/// navigation mode other than None.
		/// </summary>
		public virtual void OnPointerDown(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left && IsInteractable() && EventSystem.current != null)
				EventSystem.current.SetSelectedGameObject(gameObject, eventData);
		}

		public virtual void OnSelect(BaseEventData eventData) { }
		public virtual void OnDeselect(BaseEventData eventData) { }
	}

	public class Button : Selectable, IPointerClickHandler, ISubmitHandler
	{
		public UnityEvent onClick = new UnityEvent();

		private void Press()
		{
			if (IsActive() && IsInteractable())
				onClick.Invoke();
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left)
				Press();
		}

		public virtual void OnSubmit(BaseEventData eventData) => Press();
	}

	public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
	{
		[SerializeField]
		private bool _isOn;
		[SerializeField]
		private ToggleGroup _group;

		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

		/// <summary>Setting raises onValueChanged when the value changes; in a group, turning one on turns the others off.</summary>
		public bool isOn
		{
			get => _isOn;
			set => Set(value, true);
		}

		public void SetIsOnWithoutNotify(bool value) => Set(value, false);

		public ToggleGroup group
		{
			get => _group;
			set
			{
				SetGroup(null);
				_group = value;
				SetGroup(value);
			}
		}

		private void SetGroup(ToggleGroup value)
		{
			if (_group != null)
				_group.Unregister(this);
			if (value == null || !IsActive())
				return;
			value.Register(this);
			if (_isOn)
				value.NotifyToggleOn(this, true);
		}

		/// <summary>
		/// Unity's Toggle returns at once when the value is unchanged, but this Set goes on, so
		/// setting an on toggle on again still turns its group's others off. With no
		/// allowSwitchOff, a group forces its toggle back on whenever none would stay on, as Unity
		/// does with allowSwitchOff off.
		/// </summary>
		internal void Set(bool value, bool notify)
		{
			var old = _isOn;
			_isOn = value;
			if (_group != null && _group.IsActive() && IsActive() && (_isOn || !_group.AnyTogglesOn()))
			{
				_isOn = true;
				_group.NotifyToggleOn(this, notify);
			}
			if (notify && _isOn != old)
				onValueChanged.Invoke(_isOn);
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			SetGroup(_group);
		}

		protected override void OnDisable()
		{
			SetGroup(null);
			base.OnDisable();
		}

		private void Flip()
		{
			if (IsActive() && IsInteractable())
				isOn = !isOn;
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left)
				Flip();
		}

		public virtual void OnSubmit(BaseEventData eventData) => Flip();
	}

	public class ToggleGroup : UIBehaviour
	{
		private readonly List<Toggle> _toggles = new List<Toggle>();

		internal void Register(Toggle toggle)
		{
			if (!_toggles.Contains(toggle))
				_toggles.Add(toggle);
		}

		internal void Unregister(Toggle toggle) => _toggles.Remove(toggle);

		internal void NotifyToggleOn(Toggle toggle, bool notify)
		{
			foreach (var other in _toggles.ToArray())
			{
				if (other != toggle)
					other.Set(false, notify);
			}
		}

		public bool AnyTogglesOn() => _toggles.Exists(t => t.isOn);

		protected override void Start()
		{
			base.Start();
			var on = _toggles.Find(t => t.isOn);
			if (on != null)
				NotifyToggleOn(on, true);
			else if (_toggles.Count > 0)
				_toggles[0].isOn = true;
		}
	}
}
