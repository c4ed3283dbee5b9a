/*
 * Maps Sketch layer ids to workspace items so a sync can find the item created for a layer.
 * Entries are keyed by each item's SketchId. CopyCache returns a separate dictionary, so adding to
 * or removing from the copy leaves the cache unchanged, although both hold the same item objects.
 */
using System.Collections.Generic;
using Brabedex.Scripts.SyncImport;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Telriren.UnityUtils.Extensions;

namespace Brabedex.Scripts.SketchImport
{
    public class SketchObjectsCache 
    {
        #region Data

        private readonly Dictionary<string, ItemBase> _cache = new Dictionary<string, ItemBase>();

        #endregion

        #region PublicMethods

        public void AddItem(ItemBase item)
        {
            // Dictionary.Add throws on a SketchId that is already present and on a null SketchId.
            _cache.Add(item.SketchId, item);
        }

        public ItemBase TryGetItem(string id)
        {
            return _cache.TryGetValue(id);
        }
        
		public Dictionary<string, ItemBase> CopyCache()
		{
			// A shallow copy, which keeps a snapshot of the entries even while the cache is being
			// changed.
			return new Dictionary<string, ItemBase>(_cache);
		}

        public void RemoveItem(ItemBase item)
        {
            // Removing an id that is not present does nothing.
            _cache.Remove(item.SketchId);
        }

        #endregion
    }
}
