// Stand-in for the UI widgets asset's ObservableList: a list that raises OnChange on every change, and ToObservableList.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace UIWidgets
{
	public class ObservableList<T> : Collection<T>
	{
		public event Action OnChange;

		public ObservableList(bool observeItems = true)
		{
		}

		public ObservableList(IEnumerable<T> items, bool observeItems = true) : base(new List<T>(items))
		{
		}

		protected override void InsertItem(int index, T item)
		{
			base.InsertItem(index, item);
			OnChange?.Invoke();
		}

		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
			OnChange?.Invoke();
		}

		protected override void SetItem(int index, T item)
		{
			base.SetItem(index, item);
			OnChange?.Invoke();
		}

		protected override void ClearItems()
		{
			base.ClearItems();
			OnChange?.Invoke();
		}
	}

	public static class ObservableListExtensions
	{
		public static ObservableList<T> ToObservableList<T>(this IEnumerable<T> items, bool observeItems = true)
		{
			return new ObservableList<T>(items, observeItems);
		}
	}
}
