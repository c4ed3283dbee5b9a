/*
 * Remembers some properties of one item so they can be put back. A subclass names them with
 * AddProperties and then calls SaveOldValues; RestoreOldValues later writes each saved value back
 * through the item's reflected setters.
 */
using System.Collections.Generic;

namespace Assets.Brabedex.Scripts.WorkspaceItems
{
	/// <summary>
	/// Keeps the values some properties of an item had, to put them back.
	/// </summary>
	public abstract class ItemPropertiesHolderBase
	{
		private readonly ItemBase _item;
		private readonly List<string> _properties = new List<string>();
		private readonly Dictionary<string, object> _oldValues = new Dictionary<string, object>();

		protected ItemPropertiesHolderBase(ItemBase item)
		{
			_item = item;
		}

		protected void AddProperties(params ItemProperty[] properties)
		{
			foreach (var property in properties)
			{
				_properties.Add(property.ToString());
			}
		}

		protected void SaveOldValues()
		{
			foreach (var property in _properties)
			{
				// A later save overwrites the earlier value, and before any save RestoreOldValues
				// writes nothing.
				_oldValues[property] = _item.Properties[property].GetValue(_item);
			}
		}

		public void RestoreOldValues()
		{
			foreach (var pair in _oldValues)
			{
				_item.SetPropertyValue(pair.Key, pair.Value);
			}
		}
	}
}
