/*
 * The constructor snapshots the item's state and its place in the hierarchy before any change, so
 * Undo can restore both. Execute reattaches the item, renames it, and reapplies layer properties
 * and masking. For rectangles it also refreshes the synced resource.
 */
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Brabedex.Scripts.SyncImport;
using Brabedex.Scripts.SyncImport.Data;
using Brabedex.Scripts.SyncImport.Processors;

namespace Brabedex.Scripts.SketchImport.ItemProcessors
{
	/// <summary>
	/// Brings an item synced before in line with its layer; undo gives back its properties and place.
	/// </summary>
	public class UpdateSyncItemProcessor : SyncLayerProcessor
	{
		private readonly ItemState _state;
		private readonly SyncItemInsertPosition _position;
		private readonly UpdateSyncResource _resource;

		public override ItemBase Item { get; }

		public UpdateSyncItemProcessor(SyncCommandBase command, SyncItemProcessorBase parent, ISyncNode layer, ItemBase item)
			: base(command, parent, layer)
		{
			Item = item;
			_state = new ItemState(item);
			_position = new SyncItemInsertPosition(item);
			// Only rectangles get an UpdateSyncResource, and the null-conditional calls skip it
			// for other items.
			if (item is Rectangle)
			{
				_resource = new UpdateSyncResource(command, command.Workspace, layer);
			}
		}

		public override void Execute(Workspace workspace)
		{
			AddToParent();
			Item.ItemName = Layer.Name;
			Command.ApplyItemProperties(Item, Layer, ParentLayer);
			_resource?.Execute((Rectangle) Item);
			Command.TryProcessMask(Parent, Item, Layer, ParentLayer);
		}

		public override void Undo(Workspace workspace)
		{
			// The resource is undone first, then the properties, then the position, in reverse of
			// Execute's order.
			_resource?.Undo((Rectangle) Item);
			_state.Restore();
			_position.Apply();
		}
	}
}
