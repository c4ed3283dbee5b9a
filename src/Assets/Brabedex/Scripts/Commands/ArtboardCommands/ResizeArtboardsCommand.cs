/*
 * Changes a symbol's artboard size and children offset, shifting every item directly under its
 * artboards by an offset. Execute snapshots each artboard before applying the new values, and undo
 * applies the old values with the opposite offset and then restores those snapshots.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Externals.Telriren.UnityUtils.Symbols;
using Brabedex.Scripts.Commands;
using Brabedex.Scripts.DragAndDrop;
using UnityEngine;

namespace Assets.Brabedex.Scripts.Commands.ArtboardCommands
{
	/// <summary>
	/// A size together with the offset the symbol applies to its children.
	/// </summary>
	public struct SizeAndOffset
	{
		public readonly Vector2 Size;
		public readonly Vector2 ChildrenOffset;

		public SizeAndOffset(Vector2 size, Vector2 childrenOffset)
		{
			Size = size;
			ChildrenOffset = childrenOffset;
		}
	}

	/// <summary>
	/// Gives every artboard of a symbol a new size and children offset, and moves the artboards'
	/// items by offset; undo puts back the artboards and items as they were.
	/// </summary>
	public class ResizeArtboardsCommand : Command
	{
		private readonly Symbol _symbol;
		private readonly SizeAndOffset _from;
		private readonly SizeAndOffset _to;
		private readonly Vector2 _offset;
		/// <summary>
		/// Taken anew on each execute, so a redo snapshots the artboards again.
		/// </summary>
		private List<ArtboardTransform> _transforms;

		public ResizeArtboardsCommand(Workspace workspace, Symbol symbol, SizeAndOffset from, SizeAndOffset to, Vector2 offset)
			: base(workspace)
		{
			_symbol = symbol;
			_from = from;
			_to = to;
			_offset = offset;
		}

		protected override void DoExecute()
		{
			_transforms = _symbol.Artboards.Select(a => new ArtboardTransform(a)).ToList();
			// Apply never touches Artboard.Size, so undo gets the old sizes back only from the
			// snapshots.
			Apply(_to, _offset);
			foreach (var artboard in _symbol.Artboards)
			{
				artboard.Size = _to.Size;
			}
		}

		protected override void DoUndo()
		{
			Apply(_from, -_offset);
			_transforms.ForEach(t => t.RestoreOldValues());
		}

		private void Apply(SizeAndOffset value, Vector2 offset)
		{
			_symbol.Properties.ArtboardSize = value.Size;
			_symbol.ChildrenOffset = value.ChildrenOffset;
			// Only Item children of the artboards move. For example, offset (10, -5) moves an item
			// at (100, 100) to (110, 95), and undo moves it back.
			foreach (var item in _symbol.Artboards.SelectMany(a => a.Children).OfType<Item>())
			{
				item.X += offset.x;
				item.Y += offset.y;
			}
		}
	}
}
