using Assets.Brabedex.Scripts.Library;
using Assets.Brabedex.Scripts.Serialization.Symbols;
using UIWidgets;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Externals.Telriren.UnityUtils.Symbols.List
{
	/// <summary>
	/// A symbol's row: a click selects it, a double click opens the symbol.
	/// </summary>
	public class SymbolListViewItem : ListViewItem
	{
		public Text Text;

		private SymbolData _data;

		public SymbolData Data
		{
			get { return _data; }
			set
			{
				_data = value;
				Text.text = value.Name;
			}
		}

		public override void OnPointerClick(PointerEventData eventData)
		{
			base.OnPointerClick(eventData);
			if (eventData.clickCount == 2)
			{
				GetComponentInParent<LibraryView>().EditSymbol(Data);
			}
		}
	}
}
