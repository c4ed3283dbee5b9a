using System.Linq;
using Assets.Brabedex.Scripts.Commands.RectangleCommands;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Telriren.UnityUtils.UnityExtensions;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Brabedex.Scripts.Library.List
{
	/// <summary>
	/// Dragging the row makes a new item that follows the pointer; dropped on an artboard of the current symbol it is
	/// added there by an undoable command, dropped elsewhere (or back on the row's list) it is destroyed.
	/// </summary>
	public abstract class ItemDragSupport<T> : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler where T : Item
	{
		private T _item;

		protected abstract Workspace Workspace { get; }

		protected abstract T InstantiateItem();

		public void OnBeginDrag(PointerEventData eventData)
		{
			_item = InstantiateItem();
			_item.transform.SetParent(Workspace.transform, false);
			OnDrag(eventData);
		}

		public void OnDrag(PointerEventData eventData)
		{
			if (_item != null)
			{
				_item.transform.position = eventData.position;
			}
		}

		public void OnEndDrag(PointerEventData eventData)
		{
			if (_item == null)
			{
				return;
			}
			var artboard = ((RectTransform) transform.parent).ContainsCurrentMousePoint() ? null
				: Workspace.Current.Artboards.FirstOrDefault(a => a.RectTransform.ContainsCurrentMousePoint());
			if (artboard == null)
			{
				_item.Destroy();
			}
			else
			{
				artboard.AddChild(_item, true);
				Workspace.ExecuteCommand(new DropItemCommand(Workspace, artboard, _item));
			}
			_item = null;
		}

		private class DropItemCommand : AddItemCommand
		{
			// Set just before the base constructor asks for the item.
			private static Item _dropped;

			public DropItemCommand(Workspace workspace, Artboard artboard, Item item)
				: base(workspace, artboard, Drop(item))
			{
			}

			private static Vector2 Drop(Item item)
			{
				_dropped = item;
				return new Vector2(item.X, item.Y);
			}

			protected override Item Instantiate()
			{
				return _dropped;
			}
		}
	}
}
