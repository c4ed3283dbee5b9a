/*
 * Creates a workspace item for a new sync layer and attaches it under its parent, with undo
 * support. Execute builds the item only on its first run, so a redo reuses the same instance and
 * keeps its SketchId. After creation it attaches the item, applies the layer's properties through
 * the command, lets any pending resource update act on the rectangle, and then hands masking to
 * the command. Undo reverses the resource update and detaches the item.
 */
using Assets.Brabedex.Scripts.Constants;
using Assets.Brabedex.Scripts.Hierarchy;
using Assets.Brabedex.Scripts.Serialization;
using Assets.Brabedex.Scripts.TextWorkspaceItem;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Brabedex.Scripts.CopyPaste;
using Brabedex.Scripts.SyncImport.Processors;
using System;
using Externals.Telriren.UnityUtils.Utils;
using Brabedex.Scripts.SyncImport;
using Brabedex.Scripts.SyncImport.Data;
using UnityEngine;

namespace Brabedex.Scripts.SketchImport.ItemProcessors
{
    public class AddSyncItemProcessor : SyncLayerProcessor
    {
	    /// <summary>
	    /// Kept across Execute, Undo and later Execute calls, so redo puts the same object back
	    /// instead of creating a new one.
	    /// </summary>
	    ItemBase _item;
        /// <summary>
        /// Set only when a rectangle is created, and null for artboards and text. The
        /// null-conditional calls therefore skip those kinds, which keeps the Rectangle casts in
        /// Execute and Undo valid.
        /// </summary>
        UpdateSyncResource _addResource;

        public override ItemBase Item => _item;

        public AddSyncItemProcessor(SyncCommandBase command, SyncItemProcessorBase parent, ISyncNode layer)
            : base(command, parent, layer)
        {
        }

        public override void Execute(Workspace workspace)
        {
            if(_item == null)
            {
                _item = CreateItem(workspace);
                // The layer id links the item back to its Sketch layer.
                _item.SketchId = Layer.Id;
            }

            AddToParent();

			// For artboards this is a second application, since CreateArtboard already applied the
			// properties once, before the artboard was attached.
			Command.ApplyItemProperties(Item, Layer, ParentLayer);

            _addResource?.Execute((Rectangle)_item);
            Command.TryProcessMask(Parent, Item, Layer, ParentLayer);
        }

        public override void Undo(Workspace workspace)
        {
            // The resource is undone while the item is still attached, and only then is it
            // detached.
            _addResource?.Undo((Rectangle)_item);

            _item.RemoveFromParent();
        }

        private ItemBase CreateItem(Workspace workspace)
        {
            ItemBase item;

            // Only artboards, rectangles and text are supported; any other matching type throws
            // NotImplementedException.
            switch (Layer.GetMatchingType())
            {
                case ItemType.Artboard:
                    item = CreateArtboard(workspace);
                    break;
                case ItemType.Rectangle:
                    item = CreateRectangle(workspace);
                    break;
                case ItemType.Text:
                    item = CreateText(workspace);
                    break;
                default:
                    throw new NotImplementedException();
            }

            item.ItemName = Layer.Name;

            return item;
        }

        private ItemBase CreateText(Workspace workspace)
        {
	        var text = TextItem.Instantiate(workspace, null);
	        text.WasRenamed = true;
	        return text;
        }

        private ItemBase CreateRectangle(Workspace workspace)
        {
            var rectangle = Rectangle.Instantiate(workspace, null);

			// An explicit layer size wins. Otherwise a layer with graphics is sized from its
			// image. A layer with neither keeps the rectangle's default size.
			if(Layer.Size != null)
			{
				rectangle.Width = Layer.Size.Value.x;
				rectangle.Height = Layer.Size.Value.y;
			}
			else if (Layer.HasGraphics)
            {
                SyncUtil.SizeByImage(Command, rectangle, Layer);
			}

            // A resource update is made for every rectangle, with or without graphics; Execute and
            // Undo run it against this item.
            _addResource = new UpdateSyncResource(Command, workspace, Layer);

            // A rectangle without graphics is shown in the group colour.
            if (!Layer.HasGraphics)
                rectangle.Color = WorkspaceConstants.GroupColor;

            return rectangle;
        }

        private Artboard CreateArtboard(Workspace workspace)
        {
            var artboard = workspace.Current.CreateArtboard();
            // The new artboard takes the children offset of the current workspace page.
            artboard.ChildrenOffset = workspace.Current.ChildrenOffset;
            Command.ApplyItemProperties(artboard, Layer, ParentLayer);

            // The layer colour overrides the artboard's default only when the layer has one.
            if (Layer.Color != null)
                artboard.Color = Layer.Color.Value;

            return artboard;
        }

        /// <summary>
        /// Only forwards to the base, so the visibility and command notification in
        /// SyncLayerProcessor still run.
        /// </summary>
        public override void AfterExecute(Workspace workspace, bool wasUndone)
        {
            base.AfterExecute(workspace, wasUndone);
        }
    }
}
