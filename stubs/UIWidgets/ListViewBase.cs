// Stand-in for the UI widgets asset's ListViewBase and ListViewItem: one row per item, cloned from a template, placed
// one under the other; a left click on a row selects it (toggles it with Multiple); rows are coloured by selection.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UIWidgets
{
	public abstract class ListViewBase : UIBehaviour
	{
		/// <summary>Where rows are made; the row template's parent when null.</summary>
		public Transform Container;
		public bool Multiple;
		public Color DefaultBackgroundColor = Color.white;
		public Color SelectedBackgroundColor = new Color(0.6f, 0.8f, 1f);

		private readonly List<ListViewItem> _rows = new List<ListViewItem>();
		private readonly List<object> _selected = new List<object>();

		/// <summary>The items shown, one per row in order.</summary>
		protected abstract IList Items { get; }

		/// <summary>Assigning replaces the selection.</summary>
		public List<int> SelectedIndicies
		{
			get => _selected.ConvertAll(Items.IndexOf);
			set
			{
				var items = Items;
				Select(value.FindAll(i => i >= 0 && i < items.Count).ConvertAll(i => items[i]));
			}
		}

		protected List<T> Selected<T>() => _selected.ConvertAll(o => (T)o);

		protected void Select(IEnumerable items)
		{
			_selected.Clear();
			foreach (var item in items)
			{
				if (Items.Contains(item) && !_selected.Contains(item))
					_selected.Add(item);
			}
			Paint();
		}

		internal void Toggle(int index)
		{
			var items = Items;
			if (index < 0 || index >= items.Count)
				return;
			var item = items[index];
			if (!Multiple)
				_selected.Clear();
			if (!Multiple || !_selected.Remove(item))
				_selected.Add(item);
			Paint();
		}

		/// <summary>Makes or reuses a row per item (fill sets its data), hides the spare rows and drops gone items from the selection.</summary>
		protected void ShowRows(ListViewItem template, Action<ListViewItem, int> fill)
		{
			var items = Items;
			_selected.RemoveAll(s => !items.Contains(s));
			if (template != null)
				template.gameObject.SetActive(false);
			for (var i = 0; i < items.Count; i++)
			{
				if (i == _rows.Count)
					_rows.Add(Instantiate(template, Container != null ? Container : template.transform.parent));
				var row = _rows[i];
				row.Index = i;
				row.Owner = this;
				if (row.transform is RectTransform rt && template.transform is RectTransform t)
					rt.anchoredPosition = t.anchoredPosition - new Vector2(0, i * t.rect.height);
				row.gameObject.SetActive(true);
				fill(row, i);
			}
			for (var i = items.Count; i < _rows.Count; i++)
				_rows[i].gameObject.SetActive(false);
			Paint();
		}

		private void Paint()
		{
			var items = Items;
			for (var i = 0; i < items.Count && i < _rows.Count; i++)
			{
				var selected = _selected.Contains(items[i]);
				_rows[i].Paint(Color.black, selected ? SelectedBackgroundColor : DefaultBackgroundColor);
			}
		}
	}

	public class ListViewItem : UIBehaviour, IPointerClickHandler
	{
		public int Index { get; internal set; } = -1;
		public ListViewBase Owner { get; internal set; }

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left && Owner != null)
				Owner.Toggle(Index);
		}

		internal void Paint(Color primary, Color background) => Coloring(primary, background);

		/// <summary>Colours the row's own Image with the background.</summary>
		protected virtual void Coloring(Color primary, Color background, float fadeDuration = 0)
		{
			var image = GetComponent<Image>();
			if (image != null)
				image.color = background;
		}
	}
}
