using System.Collections.Generic;
using System.Linq;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Brabedex.Scripts.Commands;
using Brabedex.Scripts.SketchImport;
using Brabedex.Scripts.SketchImport.ItemProcessors;
using Brabedex.Scripts.SyncImport.Data;
using Brabedex.Scripts.SyncImport.Processors;
using Messages = Assets.Brabedex.Scripts.Texts.Messages;

namespace Brabedex.Scripts.SyncImport
{
	public enum SyncError
	{
		MaskWithNoHasEnabledFill
	}

	/// <summary>
	/// Brings the current symbol in line with the synced layers (the root's children are the
	/// artboards): adds new layers, updates the items synced before (by SketchId) and removes
	/// those whose layer is gone. Masked layers go under the mask layer before them.
	/// </summary>
	public abstract class SyncCommandBase : Command
	{
		private readonly List<SyncProcessorBase> _processors = new List<SyncProcessorBase>();
		private readonly Dictionary<ItemBase, ItemBase> _masks = new Dictionary<ItemBase, ItemBase>();
		private readonly HashSet<SyncError> _errors = new HashSet<SyncError>();

		protected SyncCommandBase(Workspace workspace, ISyncNode root, bool resizeArtboards, string importPath, float scaleFactor)
			: base(workspace)
		{
			ImportPath = importPath;
			ScaleFactor = scaleFactor;
			if (resizeArtboards)
			{
				_processors.Add(new SyncResizeArtboardsProcessor(this, workspace, root));
			}
			var cache = new SketchObjectsCache();
			foreach (var item in workspace.Current.Root.Where(i => !string.IsNullOrEmpty(i.SketchId)).GroupBy(i => i.SketchId))
			{
				cache.AddItem(item.First());
			}
			foreach (var layer in root.Children)
			{
				AddProcessors(cache, null, layer);
			}
			var left = cache.CopyCache().Values.ToList();
			foreach (var item in left.Where(i => !left.Any(a => a != i && i.transform.IsChildOf(a.transform))))
			{
				_processors.Add(new RemoveSyncItemProcessor(this, item));
			}
		}

		public string ImportPath { get; }
		public float ScaleFactor { get; }

		/// <summary>
		/// The media sub-folder of the synced images.
		/// </summary>
		public abstract string ImportFolder { get; }

		/// <summary>
		/// For an export of only the selected artboards: removes only items inside the exported
		/// artboards, so the synced artboards that were not selected stay as they are.
		/// </summary>
		public void KeepUnexportedArtboards()
		{
			var exported = _processors.OfType<UpdateSyncItemProcessor>().Select(p => p.Item).ToList();
			_processors.RemoveAll(p => p is RemoveSyncItemProcessor remove && !exported.Contains(remove.Item.ParentArtboard));
		}

		public abstract void ApplyItemProperties(ItemBase item, ISyncNode layer, ISyncNode parentLayer);

		protected abstract bool IsMask(ISyncNode layer, ISyncNode parentLayer);

		protected abstract bool IsMasked(ISyncNode layer, ISyncNode parentLayer);

		protected virtual void SetMask(ItemBase parent, ItemBase mask, ISyncNode layer)
		{
			_masks[parent] = mask;
			if (mask is Rectangle rectangle)
			{
				rectangle.MaskChildren = true;
			}
		}

		protected void AddError(SyncError error)
		{
			_errors.Add(error);
		}

		/// <summary>
		/// parent is null for artboards.
		/// </summary>
		public void TryProcessMask(SyncItemProcessorBase parent, ItemBase item, ISyncNode layer, ISyncNode parentLayer)
		{
			if (parent == null)
			{
				return;
			}
			if (IsMask(layer, parentLayer))
			{
				SetMask(parent.Item, item, layer);
			}
			else if (IsMasked(layer, parentLayer) && _masks.TryGetValue(parent.Item, out var mask))
			{
				mask.AddChild(item, true);
			}
		}

		public virtual void AfterExecute(ItemBase item, ISyncNode layer, bool wasUndone)
		{
		}

		private void AddProcessors(SketchObjectsCache cache, SyncItemProcessorBase parent, ISyncNode layer)
		{
			var item = cache.TryGetItem(layer.Id);
			SyncItemProcessorBase processor;
			if (item != null && item.ItemType == layer.GetMatchingType())
			{
				cache.RemoveItem(item);
				processor = new UpdateSyncItemProcessor(this, parent, layer, item);
			}
			else
			{
				processor = new AddSyncItemProcessor(this, parent, layer);
			}
			_processors.Add(processor);
			foreach (var child in layer.Children)
			{
				AddProcessors(cache, processor, child);
			}
		}

		protected override void DoExecute()
		{
			_processors.ForEach(p => p.Execute(Workspace));
			_processors.ForEach(p => p.AfterExecute(Workspace, WasUndone));
			if (!WasUndone && _errors.Count > 0)
			{
				Workspace.Dialogs.ErrorDialog.Show(Messages.ImportErrors.MaskWithNoFillFound);
			}
		}

		protected override void DoUndo()
		{
			for (var i = _processors.Count - 1; i >= 0; i--)
			{
				_processors[i].Undo(Workspace);
			}
		}
	}
}
