/*
 * Keeps the full source list and shows a filtered view of it. A new source or any change to the
 * search text reruns Filter, and subclasses decide how items are shown and what text each one
 * matches on.
 */
using System;
using System.Linq;
using Assets.Telriren.UnityUtils.UI;
using UIWidgets;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Brabedex.Scripts.NewUIWidgetsAdditions.SearchList
{
	/// <summary>
	/// A list view showing the items of DataSource whose text contains the search text (any case).
	/// </summary>
	public abstract class SearchListView<T> : RectTransformBehaviour
	{
		[SerializeField] private InputField _search;
		[SerializeField] private ListViewBase _list;

		private ObservableList<T> _dataSource = new ObservableList<T>();

		protected ListViewBase ListView => _list;

		protected abstract ObservableList<T> ListViewData { get; set; }

		public ObservableList<T> DataSource
		{
			set
			{
				_dataSource = value;
				// The current search text applies to the new source right away.
				Filter();
			}
		}

		protected override void Awake()
		{
			base.Awake();
			_search.onValueChanged.AddListener(_ => Filter());
		}

		protected abstract string GetText(T item);

		private void Filter()
		{
			var text = _search.text;
			// With no search text the list view gets the source list itself. Otherwise it gets a
			// new list, so "ar" would keep "Artboard" and "Star".
			ListViewData = string.IsNullOrEmpty(text) ? _dataSource
				: _dataSource.Where(i => GetText(i).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0).ToObservableList();
		}
	}
}
