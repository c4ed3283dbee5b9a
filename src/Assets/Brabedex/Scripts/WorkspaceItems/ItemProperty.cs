using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Assets.Brabedex.Scripts.Bindings.Data;

namespace Assets.Brabedex.Scripts.WorkspaceItems
{
	/// <summary>
	/// Names of the [ItemProperty] members; a name's string is the key of the property.
	/// </summary>
	public enum ItemProperty
	{
		ItemName, IsHidden, SketchId, Color,
		X, Y, Width, Height, Rotation, Opacity, Anchor,
		Radius, StrokeColor, StrokeWidth, MediaFile, MaskChildren,
		IsShadowEnabled, ShadowX, ShadowY, ShadowBlur, ShadowColor,
		IsHome, SelectedArtboard, SelectedArtboardReference,
		Text, Font, FontSize, FontStyle, LineSpacing, AlignByGeometry
	}

	/// <summary>
	/// Marks an item member kept in the document and listed in ItemBase.Properties. The arguments
	/// (animated by transitions, its editor, shared, how it is animated) are not read.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class ItemPropertyAttribute : Attribute
	{
		public ItemPropertyAttribute(bool isAnimated = true, object editor = null, bool isShared = true,
			BindingType discretityType = BindingType.Continuous)
		{
		}
	}

	/// <summary>
	/// One [ItemProperty] member of an item type, read and written by reflection.
	/// </summary>
	public class ItemPropertyInfo
	{
		private static readonly Dictionary<Type, Dictionary<string, ItemPropertyInfo>> Cache =
			new Dictionary<Type, Dictionary<string, ItemPropertyInfo>>();

		private readonly PropertyInfo _property;

		private ItemPropertyInfo(PropertyInfo property)
		{
			_property = property;
		}

		public string Name => _property.Name;
		public Type Type => _property.PropertyType;

		public object GetValue(ItemBase item)
		{
			return _property.GetValue(item);
		}

		/// <summary>
		/// Numbers of another type (as read from a document) are converted to the property's type.
		/// </summary>
		public void SetValue(ItemBase item, object value)
		{
			if (value != null && !Type.IsInstanceOfType(value) && value is IConvertible)
			{
				value = Type.IsEnum
					? value is string name ? Enum.Parse(Type, name) : Enum.ToObject(Type, value)
					: Convert.ChangeType(value, Type, CultureInfo.InvariantCulture);
			}
			_property.SetValue(item, value);
		}

		public static Dictionary<string, ItemPropertyInfo> Get(Type type)
		{
			if (!Cache.TryGetValue(type, out var properties))
			{
				properties = new Dictionary<string, ItemPropertyInfo>();
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				for (var t = type; t != null; t = t.BaseType)
				{
					foreach (var property in t.GetProperties(flags | BindingFlags.DeclaredOnly))
					{
						if (property.GetCustomAttribute<ItemPropertyAttribute>(true) != null && !properties.ContainsKey(property.Name))
						{
							properties.Add(property.Name, new ItemPropertyInfo(property));
						}
					}
				}
				Cache.Add(type, properties);
			}
			return properties;
		}
	}
}
