/*
 * Moves duplicated items into another artboard. As each one is added under a parent in that
 * artboard, it copies the names from its source item onto it and its contents. The duplicates list
 * supplies the pairing of pasted item to source.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Brabedex.Scripts.DragAndDrop;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.UndoRedo.Items;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Brabedex.Scripts.DragAndDrop;
using UnityEngine;

namespace Assets.Brabedex.Scripts.CopyPaste.Commands
{
	public class DuplicateToOtherArtboardCommand : DragToOtherArtboardCommand
	{
		private readonly Artboard _targetArtboard;
		private readonly List<DuplicateItemData> _duplicates;

		public DuplicateToOtherArtboardCommand(Workspace workspace, List<ItemPositionHolder> items, Artboard targetArtboard, List<DuplicateItemData> duplicates) 
			: base(workspace, items, targetArtboard)
		{
			_targetArtboard = targetArtboard;
			_duplicates = duplicates;
		}

		protected override ChangeItemPositionData CreateItemData(Artboard targetArtboard, ItemPositionHolder holder, Vector3 positionInTargetArtboard)
		{
			var data = base.CreateItemData(targetArtboard, holder, positionInTargetArtboard);
			data.BeforeAddToParent += OnItemAddToParent;
			return data;
		}

		private void OnItemAddToParent(ItemBase item, ItemBase parent)
		{
			if (parent.ParentArtboard == _targetArtboard)
			{
				// Every item that lands in the target artboard must be the PastedItem of one
				// duplicate; First throws otherwise.
				var duplicateItemData = _duplicates.First(d => d.PastedItem == item);
				RenameToOriginal(item, duplicateItemData.Source);
			}
		}
		
		private void RenameToOriginal(ItemBase item, ItemBase original)
		{
			// Names are paired by position: the nth item enumerated from the copy takes the nth
			// name from the source, which relies on the copy having the same structure as the
			// source it was serialized from.
			using (var originalChildren = original.GetEnumerator())
			{
				foreach (var itemChild in item)
				{
					originalChildren.MoveNext();
					var originalChild = originalChildren.Current;
					itemChild.ItemName = originalChild.ItemName;
				}
			}
		}
	}
}
