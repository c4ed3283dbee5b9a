/*
 * Adds a rectangle. AddItemCommand calls Instantiate in its constructor and places the item, and
 * this class then names it.
 */
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;
using UnityEngine;

namespace Assets.Brabedex.Scripts.Commands.RectangleCommands
{
	public class AddRectangleCommand : AddItemCommand
	{
		public const string RectangleName = "Rectangle";

		public AddRectangleCommand(Workspace workspace, Artboard artboard, Vector2? position)
			: base(workspace, artboard, position)
		{
		}

		/// <summary>
		/// This overload always has an explicit position. The other one accepts null, which centres
		/// the item.
		/// </summary>
		public AddRectangleCommand(Workspace workspace, ItemBase parent, ItemBase addAfter, Vector2 position)
			: base(workspace, parent, addAfter, position)
		{
		}

		protected override Item Instantiate()
		{
			return Rectangle.Instantiate(Workspace, null);
		}

		/// <summary>
		/// A new rectangle is named "Rectangle", numbered when its artboard has one already.
		/// </summary>
		protected override void DoExecute()
		{
			// The item must already be in an artboard before ParentArtboard can give its names.
			base.DoExecute();
			// The item is named only on the first execute, so a redo keeps the name it got.
			if (!WasUndone && Item is Rectangle)
			{
				Item.ItemName = Item.ParentArtboard.Names.EnsureUniqueName(RectangleName);
			}
		}
	}
}
