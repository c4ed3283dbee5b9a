/*
 * Undoable command that resizes each selected text item not marked IsSizeJust to its
 * GetAdjustedSize result. The constructor snapshots each item's old and new size once, so Execute
 * and Undo replay those stored sizes instead of recomputing them. Each resize runs inside a
 * KeepGlobalAnchorPosition scope tied to the item's alignment.
 */
using System.Collections.Generic;
using System.Linq;
using Brabedex.Scripts.Commands;
using Assets.Brabedex.Scripts.UI;
using UnityEngine;
using UnityUtils = Assets.Telriren.UnityUtils.UnityUtils;

namespace Assets.Brabedex.Scripts.TextWorkspaceItem.Commands
{
	public class AdjustSizeCommand : Command
	{
		private readonly List<TextItemSize> _itemSizes;
		
		public AdjustSizeCommand(Workspace workspace) : base(workspace)
		{
			// Every selected item is cast to TextItem, so a selection holding any other item type
			// makes this constructor throw InvalidCastException.
			_itemSizes = 
				workspace.Selection.SelectedItems
					.Select(s => (TextItem) s.Item)
					.Where(i => !i.IsSizeJust)
					.Select(i => new TextItemSize(i))
					.ToList();
		}

		/// <summary>
		/// Indexed by the column of Item.Align, (int)Item.Align % 3, so the enum must map left, center
		/// and right to 0, 1 and 2 in each row. Each entry is the top point of that edge.
		/// </summary>
		private static readonly Vector2[] AlignAnchors = {new Vector2(0f, 1f), new Vector2(0.5f, 1f), new Vector2(1f, 1f)};
		
		private class TextItemSize
		{
			public readonly TextItem Item;
			public readonly Vector2 OldSize;
			public readonly Vector2 NewSize;
			
			public TextItemSize(TextItem item)
			{
				Item = item;
				OldSize = Item.SignedSize;
				NewSize = Item.GetAdjustedSize();
			}

			public void Execute()
			{
				SetSize(NewSize);
			}

			public void Undo()
			{
				SetSize(OldSize);
			}

			private void SetSize(Vector2 value)
			{
				// An Align value of 5 gives column 2 and anchor (1, 1), and a value of 3 gives
				// column 0 and anchor (0, 1).
				var alignAnchor = AlignAnchors[(int) Item.Align % 3];
				
				// Width and Height are both set inside the scope, so it is disposed only after the
				// full size change.
				using (new UnityUtils.KeepGlobalAnchorPosition(Item.RectTransform, alignAnchor))
				{
					Item.Width = value.x;
					Item.Height = value.y;
				}
			}
		}

		protected override void DoExecute()
		{
			foreach (var itemSize in _itemSizes)
				itemSize.Execute();
		}

		protected override void DoUndo()
		{
			foreach (var itemSize in _itemSizes)
				itemSize.Undo();
		}
	}
}
