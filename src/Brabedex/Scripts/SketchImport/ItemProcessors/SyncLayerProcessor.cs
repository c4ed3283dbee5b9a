/*
 * Base for processors that pair one sync layer with one workspace item and link to the processor
 * of the parent layer. Subclasses supply the item. This class supplies parent lookup, attachment,
 * and the post-execute step that copies layer visibility and notifies the command.
 */
using Assets.Brabedex.Scripts.Hierarchy;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Brabedex.Scripts.SyncImport;
using Brabedex.Scripts.SyncImport.Data;
using Brabedex.Scripts.SyncImport.Processors;

namespace Brabedex.Scripts.SketchImport.ItemProcessors
{
    public abstract class SyncLayerProcessor : SyncItemProcessorBase
    {
        protected readonly SyncItemProcessorBase Parent;
        public readonly ISyncNode Layer;

        protected SyncLayerProcessor(SyncCommandBase command, SyncItemProcessorBase parent, ISyncNode layer)
		    : base(command)
        {
            Parent = parent;
            Layer = layer;
        }

        protected Workspace Workspace => Command.Workspace;
        /// <summary>
        /// Null for the top processor; any non-null Parent must be a SyncLayerProcessor or the cast
        /// throws.
        /// </summary>
        protected ISyncNode ParentLayer => ((SyncLayerProcessor)Parent)?.Layer;

        public override void AfterExecute(Workspace workspace, bool wasUndone)
        {
            base.AfterExecute(workspace, wasUndone);
            // Runs after both execute and undo, so the hidden flag follows the layer's visibility
            // either way.
            Item.IsHidden = !Layer.IsVisible;
            Command.AfterExecute(Item, Layer, wasUndone);
        }

        protected void AddToParent()
        {
            // Artboards always go to the root of the current page and ignore Parent; any other
            // item goes under the parent processor's item, so Parent must be set for it.
            var parent = Item.ItemType == ItemType.Artboard ? Workspace.Current.Root : Parent.Item;
            parent.AddChild(Item, false);
        }
    }
}
