using Assets.Brabedex.Scripts.Serialization.Symbols;
using UIWidgets;

namespace Assets.Externals.Telriren.UnityUtils.Symbols.List
{
	/// <summary>
	/// A row per symbol, showing its name.
	/// </summary>
	public class SymbolsListView : ListViewCustom<SymbolListViewItem, SymbolData>
	{
		protected override void SetData(SymbolListViewItem component, SymbolData item)
		{
			component.Data = item;
		}
	}
}
