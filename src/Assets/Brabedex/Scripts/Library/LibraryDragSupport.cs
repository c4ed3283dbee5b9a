/*
 * Acts as the drag source for one symbol list row. InstantiateItem builds a SymbolItem from the
 * row's data in the parent library's workspace and loads the symbol's default artboard into it.
 */
using Assets.Externals.Telriren.UnityUtils.Symbols.WorkspaceItem;
using Brabedex.Scripts.Library.List;
using Assets.Brabedex.Scripts.UI;
using Assets.Externals.Telriren.UnityUtils.Symbols.List;
using Assets.Externals.Telriren.UnityUtils.Extensions;

namespace Assets.Brabedex.Scripts.Library
{
    public class LibraryDragSupport : ItemDragSupport<SymbolItem>
    {
        /// <summary>
        /// Comes from the LibraryView found in Awake.
        /// </summary>
        protected override Workspace Workspace { get { return _library.Workspace; } }

        private SymbolListViewItem _item;
        private LibraryView _library;

        public void Awake()
        {
            _item = GetComponent<SymbolListViewItem>();
            _library = GetComponentInParent<LibraryView>();
        }

        protected override SymbolItem InstantiateItem()
        {
            var data = _item.Data;

            var item = SymbolItem.Instantiate(_library.Workspace, data);
            // Loads the symbol's default artboard straight away, as part of building the item.
            item.ForceLoadArtboard(data.GetSymbol().DefaultArtboard);

            return item;
        }
    }
}
