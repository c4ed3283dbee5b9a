/*
 * Moves a set of dragged items into a target artboard as one undoable command. For each item it
 * computes the position in that artboard and pairs it with the item's initial position. After the
 * base command moves the items, it also removes the transitions that became invalid for them and
 * their children, and undo restores those transitions.
 */
using System.Collections.Generic;
using Assets.Brabedex.Scripts.DragAndDrop;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.UI.ActionsParts;
using Assets.Brabedex.Scripts.UndoRedo.Items;
using UnityEngine;

namespace Brabedex.Scripts.DragAndDrop
{
    public class DragToOtherArtboardCommand : ChangeItemsPositionCommand
    {
        public DragToOtherArtboardCommand(Workspace workspace, List<ItemPositionHolder> items,
            Artboard targetArtboard) : base(workspace)
        {
            foreach (var holder in items)
            {
                var nextPosition = holder.Item.GetPositionIn(targetArtboard);
                AddItem(CreateItemData(targetArtboard, holder, nextPosition));
            }
        }

        /// <summary>
        /// Virtual so subclasses can build different per-item data; the default records the start
        /// position together with the target artboard and destination.
        /// </summary>
        protected virtual ChangeItemPositionData CreateItemData(Artboard targetArtboard, ItemPositionHolder holder,
            Vector3 positionInTargetArtboard)
        {
            return new ChangeItemPositionData(
                holder.Item,
                holder.InitialPosition,
                targetArtboard, positionInTargetArtboard);
        }

        private RemovedActions _invalidActions;

        protected override void DoExecute()
        {
            base.DoExecute();
            // Invalid transitions are collected only on the first execution, after the base move
            // has reparented the items, so a redo removes the same set that the previous undo
            // restored.
            if (_invalidActions == null)
            {
                _invalidActions = new RemovedActions();
                foreach (var data in Data)
                {
                    var actions = data.Item.GetInvalidTransitionsWithChildren();
                    _invalidActions.AddRange(actions.Actions);
                }
            }

            _invalidActions.Remove();
        }

        protected override void DoUndo()
        {
            base.DoUndo();
            // Restored after the base undo, so the transitions come back once their items are in
            // their original artboards again.
            _invalidActions.Restore();
        }
    }
}
