// Stand-in for the UI widgets asset's ListView: a list of strings, each shown as a row (a child with a Text).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UIWidgets
{
	public class ListView : UIBehaviour
	{
		private readonly List<string> _items = new List<string>();

		/// <summary>Adds a row showing the item; returns its index.</summary>
		public int Add(string item)
		{
			_items.Add(item);
			var row = new GameObject(item, typeof(RectTransform));
			row.transform.SetParent(transform, false);
			row.AddComponent<Text>().text = item;
			return _items.Count - 1;
		}
	}
}
