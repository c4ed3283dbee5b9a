/*
 * Shows the workspace's symbols as a name-sorted list and turns the delete and cancel keys into
 * actions on the list's selection. Awake finds the workspace and both list views, and Start then
 * subscribes to symbol changes and fills the list, so the refresh depends on Awake having run
 * first. Each change event replaces the search list's data source as a whole.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Brabedex.Scripts.Constants;
using Assets.Brabedex.Scripts.Serialization.Symbols;
using Assets.Brabedex.Scripts.UI;
using Assets.Telriren.UnityUtils.Extensions;
using Assets.Telriren.UnityUtils.UnityExtensions;
using Assets.Telriren.UnityUtils.UI;
using UIWidgets;
using UnityEngine;
using Assets.Externals.Telriren.UnityUtils.Symbols.List;

namespace Assets.Brabedex.Scripts.Library
{
    public class LibraryView : RectTransformBehaviour
    {
        public Workspace Workspace { get; private set; }

        private SymbolsSearchListView _searchListView;
        private SymbolsListView _listView;

        protected override void Awake()
        {
            base.Awake();
            // Looks up the Workspace from the scene root, not from the parent chain.
            Workspace = transform.root.GetComponentInChildren<Workspace>();
            // Passing true also finds inactive children, so views inside hidden panels are still
            // found.
            _searchListView = GetComponentInChildren<SymbolsSearchListView>(true);
            _listView = GetComponentInChildren<SymbolsListView>(true);
        }

        protected override void Start()
        {
            base.Start();
            // Subscribed in Start, not Awake, because Workspace is only assigned during Awake.
            Workspace.Symbols.ChangedEvent += OnSymbolsChange;
            RefreshSymbols();
        }

        private void OnSymbolsChange()
        {
            RefreshSymbols();
        }

        private void RefreshSymbols()
        {
            // Rebuilds the whole list sorted by name on every symbol change.
            var sorted = Workspace.Symbols.Symbols.OrderBy(s => s.Name);
            _searchListView.DataSource = new ObservableList<SymbolData>(sorted, true);
        }

        public void EditSymbol(SymbolData symbol)
        {
            // Editing the symbol already open is skipped.
            if (symbol != Workspace.Current.Data)
            {
                Workspace.SymbolsController.RunEditSymbolCommand(symbol);
            }
        }

        public void Update()
        {
            // The controller is called only when the list has a selection; delete is checked
            // before cancel, so one frame can handle both.
            if (ControlsConstants.DeleteKeys.IsAnyKeyDown() && !_listView.SelectedItems.IsEmpty())
            {
                Workspace.SymbolsController.DeleteSymbols(_listView.SelectedItems);
            }
          
            if (ControlsConstants.CancelKey.IsDown() && !_listView.SelectedItems.IsEmpty())
            {
                // Cancel clears the list selection by assigning an empty index list.
                _listView.SelectedIndicies = new List<int>();
            }
        }
    }
}
