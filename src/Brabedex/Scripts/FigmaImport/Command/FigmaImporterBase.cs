/*
 * Each importer wraps one Figma node and its item. Execute creates the item only once, so a redo
 * after Undo reattaches the same object. It then adds the item under the parent importer's item,
 * or under the symbol root at top level, and lets the subclass place it. A mask node registers its
 * item with the command as the parent's mask, and later non-mask siblings go inside that mask.
 * Subclasses supply CreateItem and ApplyTransform, placing the item either absolutely against the
 * frame or relatively against the parent.
 */
using Assets.Brabedex.Scripts.WorkspaceItems;
using Brabedex.Scripts.FigmaImport.Data.DataObjects;
using UnityEngine;
using Rectangle = Assets.Brabedex.Scripts.WorkspaceItems.Rectangle;

namespace Brabedex.Scripts.FigmaImport.Command
{
    /// <summary>
    /// Imports one node as one item, made on the first Execute and added to the parent node's item. A mask
    /// clips the nodes that follow it in the same parent.
    /// </summary>
    public abstract class FigmaImporterBase
    {
        protected readonly ImportFromFigmaCommand Command;
        protected readonly FigmaImporterBase Parent;
        public readonly Node Node;
        protected readonly Node Frame;
        protected ItemBase _item;

        protected FigmaImporterBase(ImportFromFigmaCommand command, FigmaImporterBase parent, Node node, Node frame)
        {
            Command = command;
            Parent = parent;
            Node = node;
            Frame = frame;
        }

        public Item Item => _item as Item;

        public void Execute()
        {
            if (_item == null)
            {
                _item = CreateItem();
                _item.ItemName = Node.name;
            }

            var parent = Parent != null ? Parent._item : Command.Symbol.Root;
            var mask = Command.GetMask(parent);
            if (Node.isMask)
            {
                Command.SetMask(_item, parent);
                if (_item is Rectangle rectangle)
                    rectangle.MaskChildren = true;
            }
            else if (mask != null && mask.Parent == parent)
                parent = mask;

            // The item is added before ApplyTransform because ApplyRelativeTransform reads
            // _item.Parent to find out whether the item sits in a mask.
            parent.AddChild(_item, false);
            ApplyTransform();
        }

        public void Undo()
        {
            _item.RemoveFromParent();
        }

        public virtual void AfterInitialImport()
        {
        }

        protected abstract void ApplyTransform();

        protected abstract ItemBase CreateItem();

        protected void ApplyAbsoluteTransform()
        {
            Item.Resize(Node.absoluteBoundingBox.Size);
            // Subtracting the frame's position, both points y up, gives the item's place in the
            // artboard.
            Item.PositionInArtboard = Node.AbsolutePosition - Frame.Position;
        }

        /// <summary>
        /// Places the item from its parent's corner, or its mask's when in one.
        /// </summary>
        protected void ApplyRelativeTransform()
        {
            Item.Resize(Node.absoluteBoundingBox.Size);
            // This needs a Parent. When the item's parent is a mask rather than Parent's item,
            // Node.Position is measured from the parent node, so it is shifted by the mask's local
            // position. Example: a node at (10, -20) inside a mask at (4, -5) gets local position
            // (6, -15).
            var mask = _item.Parent != Parent._item ? (Item) _item.Parent : null;
            Item.LocalPosition = Node.Position - (mask != null ? mask.LocalPosition : Vector2.zero);
        }

        protected void ApplyStroke(Rectangle rectangle)
        {
            var color = Node.SolidColor(Node.strokes);
            // Without a shown solid stroke the width stays zero, so other kinds of stroke draw
            // nothing.
            rectangle.StrokeWidth = color != null ? Node.strokeWeight : 0;
            if (color != null)
                rectangle.StrokeColor = color.Value;
        }
    }
}
