using System;
using Assets.Brabedex.Scripts.CopyPaste;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Telriren.UnityTools.UnityExtensions;
using UnityEngine;

namespace Assets.Brabedex.Scripts.UndoRedo.Items
{
	/// <summary>
	/// Moves an item on top of a target artboard at a local position, and back to the place and
	/// position it had.
	/// </summary>
	public class ChangeItemPositionData
	{
		private readonly InsertPosition _initialPlace;
		private readonly Vector3 _initialPosition;
		private readonly Artboard _target;
		private readonly Vector3 _targetPosition;

		/// <summary>
		/// The item and its new parent, before it is added there.
		/// </summary>
		public event Action<ItemBase, ItemBase> BeforeAddToParent;

		public ChangeItemPositionData(ItemBase item, Vector3 initialPosition, Artboard target, Vector3 targetPosition)
		{
			Item = item;
			_initialPlace = InsertPosition.GetCurrent(item);
			_initialPosition = initialPosition;
			_target = target;
			_targetPosition = targetPosition;
		}

		public ItemBase Item { get; }

		public void Execute()
		{
			Move(new InsertPosition(_target, null), _targetPosition);
		}

		public void Undo()
		{
			Move(_initialPlace, _initialPosition);
		}

		private void Move(InsertPosition place, Vector3 position)
		{
			BeforeAddToParent.Dispatch(Item, place.Parent);
			place.AddToParent(Item);
			Item.transform.localPosition = position;
			(Item as Item)?.DispatchPositionChange();
		}
	}
}
