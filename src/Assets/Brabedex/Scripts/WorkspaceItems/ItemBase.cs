using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Brabedex.Scripts.Hierarchy;
using Assets.Brabedex.Scripts.Properties;
using Assets.Brabedex.Scripts.Serialization;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.UI.ActionsParts;
using Assets.Telriren.UnityTools.UnityExtensions;
using Assets.Telriren.UnityUtils.Architecture;
using Assets.Telriren.UnityUtils.UI;
using Brabedex.Scripts.WorkspaceParts;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Assets.Brabedex.Scripts.WorkspaceItems
{
	/// <summary>
	/// An item of the document tree. Child items are the children of ChildrenContainer, in layer
	/// order (index 0 at the back). Enumerating an item yields it, then its descendants depth-first.
	/// </summary>
	public abstract class ItemBase : RectTransformBehaviour, IEnumerable<ItemBase>, ISerializable
	{
		private static readonly EditorType[] ItemEditors = {EditorType.Item};

		[SerializeField] private RectTransform _childrenContainer;
		private bool _isHidden;
		private SerializableColor? _color;
		private ItemActions _actions;

		public event Action<ItemBase, ItemProperty> PropertyChangeEvent;

		public WorkspaceBase Workspace { get; set; }

		/// <summary>
		/// A new item of type T from its [ResourcesPath] view, under parent (or at the top when null).
		/// </summary>
		public static T Create<T>(WorkspaceBase workspace, Transform parent) where T : ItemBase
		{
			var item = ResourcesSingleton<T>.Instantiate(parent);
			item.Workspace = workspace;
			return item;
		}

		public abstract ItemType ItemType { get; }

		public virtual EditorType[] Editors => ItemEditors;

		public ItemActions Actions => _actions ?? (_actions = new ItemActions());

		public Transform ChildrenContainer => _childrenContainer != null ? _childrenContainer : transform;

		protected virtual Graphic GraphicContent => null;

		[ItemProperty(false)]
		public string ItemName
		{
			get { return gameObject.name; }
			set
			{
				gameObject.name = value;
				DispatchPropertyChange(ItemProperty.ItemName);
			}
		}

		/// <summary>
		/// A hidden item's object is inactive; it stays in the tree.
		/// </summary>
		[ItemProperty(false)]
		public bool IsHidden
		{
			get { return _isHidden; }
			set
			{
				_isHidden = value;
				gameObject.SetActive(!value);
				DispatchPropertyChange(ItemProperty.IsHidden);
			}
		}

		[ItemProperty(false)]
		public string SketchId { get; set; }

		/// <summary>
		/// The colour last set, else the graphic's: a mask may draw its stencil colour into the graphic.
		/// </summary>
		[ItemProperty]
		public virtual SerializableColor Color
		{
			get { return _color ?? (GraphicContent != null ? GraphicContent.color : UnityEngine.Color.clear); }
			set
			{
				if (GraphicContent != null)
				{
					GraphicContent.color = value;
					_color = value;
				}
				DispatchPropertyChange(ItemProperty.Color);
			}
		}

		public virtual float ChildrenOffsetX
		{
			get { return ChildrenContainer.localPosition.x; }
			set { ChildrenContainer.localPosition = new Vector3(value, ChildrenOffsetY); }
		}

		public virtual float ChildrenOffsetY
		{
			get { return ChildrenContainer.localPosition.y; }
			set { ChildrenContainer.localPosition = new Vector3(ChildrenOffsetX, value); }
		}

		/// <summary>
		/// Name to [ItemProperty] member of this item's type.
		/// </summary>
		public Dictionary<string, ItemPropertyInfo> Properties => ItemPropertyInfo.Get(GetType());

		public void SetPropertyValue(string property, object value)
		{
			Properties[property].SetValue(this, value);
		}

		/// <summary>
		/// The item's data with its children's; config may be null.
		/// </summary>
		public ISerializedItemData Serialize(ISerializationConfig config)
		{
			var data = DoSerialize(config);
			config?.OnSerialize(this, data);
			return data;
		}

		protected abstract ISerializedItemData DoSerialize(ISerializationConfig config = null);

		/// <summary>
		/// Called once the item's properties are set from its data.
		/// </summary>
		public virtual void OnPropertiesRestored()
		{
		}

		protected void DispatchPropertyChange(ItemProperty property)
		{
			PropertyChangeEvent.Dispatch(this, property);
		}

		public bool IsAlive => this;

		/// <summary>
		/// The nearest item above this one, null at the top of the tree.
		/// </summary>
		public ItemBase Parent
		{
			get
			{
				for (var t = transform.parent; t != null; t = t.parent)
				{
					var item = t.GetComponent<ItemBase>();
					if (item != null)
					{
						return item;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// The artboard holding this item; an artboard's is itself.
		/// </summary>
		public Artboard ParentArtboard
		{
			get
			{
				var item = this;
				while (item != null && !(item is Artboard))
				{
					item = item.Parent;
				}
				return (Artboard) item;
			}
		}

		public int Index => transform.GetSiblingIndex();
		public int ChildrenCount => ChildrenContainer.childCount;
		public bool HasChildren => ChildrenCount > 0;

		public ItemBase GetChild(int index)
		{
			return ChildrenContainer.GetChild(index).GetComponent<ItemBase>();
		}

		public IEnumerable<ItemBase> Children => Enumerable.Range(0, ChildrenCount).Select(GetChild);

		public ItemBase PreviousSibling => Index > 0 && Parent != null ? Parent.GetChild(Index - 1) : null;

		public virtual bool CanBeParent(ItemBase item)
		{
			return !(item is Artboard);
		}

		public void AddChild(ItemBase item, bool worldPositionStays)
		{
			AddChildBefore(item, null, worldPositionStays);
		}

		/// <summary>
		/// Puts item among the children just before the given one, or last when before is null.
		/// </summary>
		public void AddChildBefore(ItemBase item, ItemBase before, bool worldPositionStays = false)
		{
			if (!CanBeParent(item))
			{
				throw new InvalidOperationException(item.ItemType + " cannot be a child of " + ItemType);
			}
			if (item == before)
			{
				return;
			}
			item.transform.SetParent(ChildrenContainer, worldPositionStays);
			var index = before != null ? before.Index : int.MaxValue;
			// Taking the item out first shifts the later siblings down by one.
			if (index != int.MaxValue && item.Index < index)
			{
				index--;
			}
			item.transform.SetSiblingIndex(index);
			if (item.Workspace == null)
			{
				item.Workspace = Workspace;
			}
		}

		/// <summary>
		/// Takes the item out of the tree; it is kept (for undo) until destroyed.
		/// </summary>
		public void RemoveFromParent()
		{
			transform.SetParent(Workspace != null ? Workspace.RemovedItems : null, false);
		}

		public void TryRemoveFromParent()
		{
			if (Parent != null)
			{
				RemoveFromParent();
			}
		}

		/// <summary>
		/// Removes the item and deselects it and its descendants.
		/// </summary>
		public void Remove(Workspace workspace)
		{
			workspace.Selection.Deselect(this);
			RemoveFromParent();
		}

		public void Destroy()
		{
			Object.Destroy(gameObject);
		}

		public Vector3 GetPositionIn(Artboard artboard)
		{
			return transform.TransformZeroPoint(artboard.ChildrenContainer);
		}

		public RemovedActions GetInvalidTransitionsWithChildren()
		{
			var removed = new RemovedActions();
			foreach (var item in this)
			{
				removed.AddRange(item.Actions.GetInvalidTransitions().Actions);
			}
			return removed;
		}

		public IEnumerator<ItemBase> GetEnumerator()
		{
			yield return this;
			foreach (var item in Children.SelectMany(c => c))
			{
				yield return item;
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
