using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Brabedex.Scripts.Serialization;
using Assets.Brabedex.Scripts.Serialization.Items;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.UI.ActionsParts;
using Assets.Externals.Telriren.UnityUtils.Symbols;
using Assets.Telriren.UnityUtils.Extensions;
using Brabedex.Scripts.Serialization;

namespace Assets.Brabedex.Scripts.WorkspaceItems
{
	/// <summary>
	/// An item as kept in documents: its [ItemProperty] values by name, its transitions and its
	/// children's data.
	/// Enumerating it yields it, then its descendants depth-first.
	/// </summary>
	public abstract class ItemBaseData : ISerializedItemData, IEnumerable<ItemBaseData>
	{
		public global::Brabedex.Scripts.Serialization.Properties PropertyValues = new global::Brabedex.Scripts.Serialization.Properties();
		public List<ItemBaseData> Children = new List<ItemBaseData>();
		public List<TransitionData> Transitions = new List<TransitionData>();

		/// <summary>
		/// The item that already stands in its place when its properties are restored: one the
		/// config reused, or the pasted one put back on redo.
		/// </summary>
		private ItemBase _placedItem;

		protected ItemBaseData()
		{
		}

		protected ItemBaseData(ItemBase item, ISerializationConfig config)
		{
			foreach (var property in item.Properties.Values)
			{
				PropertyValues.Add(property.Name, config != null && config.IsGetPropertyValue
					? config.GetPropertyValue(item, property.Name)
					: property.GetValue(item));
			}
			Children.AddRange(item.Children.Select(c => (ItemBaseData) c.Serialize(config)));
			Transitions.AddRange(item.Actions.OfType<ArtboardTransition>().Select(t => new TransitionData(t)));
		}

		public string Name => PropertyValues.TryGetValue(nameof(ItemProperty.ItemName)) as string;

		/// <summary>
		/// Whether an existing item can be reused for this data.
		/// </summary>
		public abstract bool ItemMatches(Symbol symbol, ItemBase item);

		protected abstract ItemBase CreateItem(Symbol current, ItemBase parent);

		public ISerializable Paste(Symbol current, ItemBase parent, int insertIndex, DeserializationConfig config)
		{
			_placedItem = config.CreateItem(current, this);
			var item = _placedItem ?? CreateItem(current, parent);
			parent.AddChildBefore(item, insertIndex < parent.ChildrenCount ? parent.GetChild(insertIndex) : null);
			if (item is Artboard artboard && Name != null)
			{
				config.AddArtboard(Name, artboard);
			}
			RestoreProperties(item, config);
			_placedItem = item;
			PasteChildren(current, item, config);
			return item;
		}

		/// <summary>
		/// Child i of the data goes to index i, so the first children of item are the pasted ones.
		/// </summary>
		public void PasteChildren(Symbol current, ItemBase item, DeserializationConfig config)
		{
			for (var i = 0; i < Children.Count; i++)
			{
				Children[i].Paste(current, item, i, config);
			}
		}

		/// <summary>
		/// Ignored and unknown properties are skipped. A new item takes its stored place; one that
		/// already stands in an artboard keeps its place unless RestorePositionInArtboard. Values
		/// read from JSON (long, double, enum names) are converted to the property's type.
		/// </summary>
		public virtual void RestoreProperties(ItemBase item, DeserializationConfig config)
		{
			var properties = item.Properties;
			var keepPosition = !config.RestorePositionInArtboard && item == _placedItem && item.Parent is Artboard;
			foreach (var pair in PropertyValues)
			{
				if (!properties.ContainsKey(pair.Key) || config.IgnoredProperties.Contains(pair.Key)
					|| keepPosition && (pair.Key == nameof(ItemProperty.X) || pair.Key == nameof(ItemProperty.Y)))
				{
					continue;
				}
				item.SetPropertyValue(pair.Key, pair.Value);
			}
			item.OnPropertiesRestored();
		}

		public virtual void RestoreItemsDependent(Symbol current, ItemBase item, DeserializationConfig config)
		{
			Transitions.ForEach(t => t.Restore(current, item, config));
			for (var i = 0; i < Children.Count; i++)
			{
				Children[i].RestoreItemsDependent(current, item.GetChild(i), config);
			}
		}

		public IEnumerator<ItemBaseData> GetEnumerator()
		{
			yield return this;
			foreach (var child in Children)
			{
				foreach (var data in child)
				{
					yield return data;
				}
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
