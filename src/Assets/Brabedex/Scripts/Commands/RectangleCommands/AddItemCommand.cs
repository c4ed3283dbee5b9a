using System.Collections.Generic;
using Assets.Brabedex.Scripts.CopyPaste;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Brabedex.Scripts.Commands;
using UnityEngine;

namespace Assets.Brabedex.Scripts.Commands.RectangleCommands
{
	/// <summary>
	/// Adds a new item, made at once by Instantiate, at the top of an artboard or just above
	/// another item, and selects it. Without a position the item is centred in the artboard.
	/// </summary>
	public abstract class AddItemCommand : Command
	{
		private readonly ItemBase _parent;
		private readonly ItemBase _addAfter;
		private readonly Vector2? _position;
		private bool _isAdded;

		public Item Item { get; }

		protected AddItemCommand(Workspace workspace, Artboard artboard, Vector2? position)
			: this(workspace, artboard, null, position)
		{
		}

		protected AddItemCommand(Workspace workspace, ItemBase parent, ItemBase addAfter, Vector2? position)
			: base(workspace)
		{
			_parent = parent;
			_addAfter = addAfter;
			_position = position;
			Item = Instantiate();
			Item.RemoveFromParent();
		}

		protected abstract Item Instantiate();

		protected override void DoExecute()
		{
			var before = _addAfter != null ? InsertPosition.GetCurrent(_addAfter).InsertBefore : null;
			_parent.AddChildBefore(Item, before);
			if (!WasUndone)
			{
				var size = _parent is Artboard artboard ? artboard.Size : Item.SizeAbs;
				var position = _position ?? (size - Item.SizeAbs) / 2;
				Item.X = position.x;
				Item.Y = position.y;
			}
			_isAdded = true;
			Workspace.Selection.SelectItems(new List<ItemBase> {Item});
		}

		protected override void DoUndo()
		{
			Item.Remove(Workspace);
			_isAdded = false;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (!_isAdded && Item.IsAlive)
			{
				Item.Destroy();
			}
		}
	}
}
