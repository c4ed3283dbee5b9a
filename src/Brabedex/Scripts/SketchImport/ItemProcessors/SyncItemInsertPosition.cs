/*
 * Records where an item sits under its parent at construction and can put it back there later. If
 * the item had no parent at that point, Apply detaches it instead, which restores the parentless
 * state.
 */
using Assets.Brabedex.Scripts.Constants;
using Assets.Brabedex.Scripts.CopyPaste;
using Assets.Brabedex.Scripts.WorkspaceItems;
using UnityEngine;

namespace Brabedex.Scripts.SketchImport.ItemProcessors
{
    public class SyncItemInsertPosition
    {
        private readonly ItemBase _item;
        private readonly InsertPosition _position;

        public SyncItemInsertPosition(ItemBase item)
        {
            _item = item;

            // _position stays null for a parentless item, and Apply uses that to choose removal.
            if (_item.Parent != null)
                _position = InsertPosition.GetCurrent(item);
        }

        public void Apply()
        {
            if(_position != null)
                _position.AddToParent(_item);
            else
                _item.TryRemoveFromParent();
        }
    }
}
