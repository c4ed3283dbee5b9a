/*
 * Fits the generic search list to symbol data: ListViewData reads and writes the SymbolsListView's
 * DataSource, and GetText gives each symbol's name as its text.
 */
using Assets.Externals.Telriren.UnityUtils.Symbols.List;
using Assets.Brabedex.Scripts.NewUIWidgetsAdditions.SearchList;
using Assets.Brabedex.Scripts.Serialization.Symbols;
using UIWidgets;
using UnityEngine;

namespace Assets.Brabedex.Scripts.Library
{
    public class SymbolsSearchListView : SearchListView<SymbolData>
    {
        protected override ObservableList<SymbolData> ListViewData
        {
            get { return _listView.DataSource; }
            set { _listView.DataSource = value; }
        }

        private SymbolsListView _listView;

        protected override void Awake()
        {
            base.Awake();
            // The cast throws if ListView isn't a SymbolsListView.
            _listView = (SymbolsListView) ListView;
        }

        protected override string GetText(SymbolData data)
        {
            return data.Name;
        }
    }
}
