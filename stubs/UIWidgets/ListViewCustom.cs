// Stand-in for the UI widgets asset's ListViewCustom: a list view of DataSource's items, filled through SetData.
// Layout: `+ <the list view> DefaultItem=@<path to the row template> Container=@<path under which rows are made>`.
// The template carries the TComponent and a raycast-target Image (for clicks); it is hidden, rows are its clones,
// placed from its anchoredPosition one row height (its rect's) apart. Container defaults to the template's parent.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UIWidgets
{
	public class ListViewCustom<TComponent, TItem> : ListViewBase where TComponent : ListViewItem
	{
		public TComponent DefaultItem;

		private ObservableList<TItem> _dataSource;

		/// <summary>Rows follow the list's changes.</summary>
		public ObservableList<TItem> DataSource
		{
			get => _dataSource ?? (DataSource = new ObservableList<TItem>());
			set
			{
				if (_dataSource != null)
					_dataSource.OnChange -= Refresh;
				_dataSource = value ?? new ObservableList<TItem>();
				_dataSource.OnChange += Refresh;
				Refresh();
			}
		}

		public List<TItem> SelectedItems => Selected<TItem>();

		protected override IList Items => (IList)_dataSource ?? Array.Empty<TItem>();

		protected virtual void SetData(TComponent component, TItem item)
		{
		}

		private void Refresh() => ShowRows(DefaultItem, (row, i) => SetData((TComponent)row, _dataSource[i]));
	}
}
