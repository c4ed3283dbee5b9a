using System.Linq;
using Assets.Telriren.UnityTools.UnityExtensions;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Telriren.UnityUtils.UnityExtensions
{
	public static class ComponentExtensions
	{
		/// <summary>
		/// T on the object at the path below this one (as Transform.Find reads it); default when
		/// there is no such object.
		/// </summary>
		public static T GetComponent<T>(this Component component, string path)
		{
			var child = component.transform.Find(path);
			return child == null ? default : child.GetComponent<T>();
		}

		/// <summary>
		/// T on the first object with this name in this object's tree, inactive ones too when
		/// includeInactive.
		/// </summary>
		public static T GetComponentInChildren<T>(this Component component, string name, bool includeInactive)
		{
			return component.transform.DeepChildren()
				.Where(t => t.name == name && (includeInactive || t.gameObject.activeInHierarchy))
				.Select(t => t.GetComponent<T>())
				.FirstOrDefault(c => c != null);
		}

		/// <summary>
		/// T on another child of this object's parent.
		/// </summary>
		public static T GetComponentInSibling<T>(this Component component)
		{
			return GetComponentInSibling<T>(component, null);
		}

		/// <summary>
		/// T on another child of this object's parent with the name (any name when null).
		/// </summary>
		public static T GetComponentInSibling<T>(this Component component, string name)
		{
			var parent = component.transform.parent;
			if (parent == null)
			{
				return default;
			}

			for (var i = 0; i < parent.childCount; i++)
			{
				var sibling = parent.GetChild(i);
				if (sibling == component.transform || name != null && sibling.name != name)
				{
					continue;
				}

				var result = sibling.GetComponent<T>();
				if (result != null)
				{
					return result;
				}
			}

			return default;
		}

		/// <summary>
		/// T on this object or the nearest parent that has one, active or not.
		/// </summary>
		public static T GetComponentInParentIncludeInactive<T>(this Component component)
		{
			for (var transform = component.transform; transform != null; transform = transform.parent)
			{
				var result = transform.GetComponent<T>();
				if (result != null)
				{
					return result;
				}
			}

			return default;
		}

		/// <summary>
		/// Clones this component's object under the parent and returns the clone's component.
		/// </summary>
		public static T InstantiateThis<T>(this T component, Transform parent) where T : Component
		{
			return Object.Instantiate(component, parent);
		}

		/// <summary>
		/// The preferred size of the text.
		/// </summary>
		public static Vector2 GetTextSize(this Text text)
		{
			return new Vector2(text.preferredWidth, text.preferredHeight);
		}

		/// <summary>
		/// The size of value laid out unwrapped with the text's settings at scaleFactor pixels per
		/// unit, in units.
		/// </summary>
		public static Vector2 GetTextSizeWithScaleFactor(this Text text, string value, float scaleFactor)
		{
			var settings = text.GetGenerationSettings(Vector2.zero);
			settings.scaleFactor = scaleFactor;
			var generator = text.cachedTextGeneratorForLayout;
			return new Vector2(generator.GetPreferredWidth(value, settings), generator.GetPreferredHeight(value, settings)) / scaleFactor;
		}
	}
}
