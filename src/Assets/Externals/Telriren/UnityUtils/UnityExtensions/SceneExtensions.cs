/*
 * Finds components and game objects by walking either a scene's root objects or a component's
 * descendants from DeepChildren, and returns the first match; GetAll instead gathers every match.
 * The overloads without a predicate pass null to IsNullOrTrue, and the name overloads compare
 * names exactly. If nothing is found, the search methods return null or default(T). Only the scene
 * overloads filter on active state through a flag; the component overloads check every descendant,
 * whether active or not, unless the predicate itself tests for activity.
 */
using System;
using System.Collections.Generic;
using Assets.Telriren.UnityTools.UnityExtensions;
using Assets.Telriren.UnityUtils.UnityExtensions;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Externals.Telriren.UnityUtils.UnityExtensions
{
	public static class SceneExtensions
	{
		/// <summary>
		/// Skips inactive roots when includeInactive is false, then searches each root with the
		/// Transform overload that matches by name and returns the first hit.
		/// </summary>
		public static T GetComponentInChildren<T>(this Scene scene, string name, bool includeInactive = true)
			where T : Component
		{
			foreach (var rootGameObject in scene.GetRootGameObjects())
			{
				if (!includeInactive && !rootGameObject.activeInHierarchy)
				{
					continue;
				}

				var componentInChildren = rootGameObject.transform.GetComponentInChildren<T>(name, includeInactive);
				if (componentInChildren != null)
				{
					return componentInChildren;
				}
			}

			return default(T);
		}

		/// <summary>
		/// Returns the first T found under any root, with roots taken in GetRootGameObjects order.
		/// </summary>
		public static T GetComponentInChildren<T>(this Scene scene, bool includeInactive)
			where T : Component
		{
			foreach (var rootGameObject in scene.GetRootGameObjects())
			{
				var componentInChildren = rootGameObject.transform.GetComponentInChildren<T>(includeInactive);
				if (componentInChildren != null)
				{
					return componentInChildren;
				}
			}

			return default(T);
		}

		public static T Get<T>(this Component component, string name) where T : Component
		{
			// The == comparison is exact and case sensitive against the object's name.
			return Get<T>(component, i => i.name == name);
		}

		public static T Get<T>(this Component component) where T : Component
		{
			return Get<T>(component, (Predicate<T>)null);
		}

		public static T GetVisible<T>(this Component component) where T : Component
		{
			// Returns the first descendant whose game object is active in the hierarchy.
			return Get<T>(component, c => c.gameObject.activeInHierarchy);
		}

		/// <summary>
		/// Unlike Get, this keeps going after a match; descendants without a T are skipped before
		/// the predicate runs, so the predicate never receives null.
		/// </summary>
		public static List<T> GetAll<T>(this Component component, Predicate<T> predicate) where T : Component
		{
			var result = new List<T>();
			foreach (var transform in component.transform.DeepChildren())
			{
				var currentComponent = transform.GetComponent<T>();
				if (currentComponent == null)
				{
					continue;
				}

				if (predicate.IsNullOrTrue(currentComponent))
				{
					result.Add(currentComponent);
				}
			}

			return result;
		}

		public static T Get<T>(this Component component, Predicate<T> predicate) where T : Component
		{
			T result = null;
			// Stops at the first descendant whose T passes the predicate, in DeepChildren order.
			foreach (var transform in component.transform.DeepChildren())
			{
				var currentComponent = transform.GetComponent<T>();
				if (currentComponent == null)
				{
					continue;
				}

				if (predicate.IsNullOrTrue(currentComponent))
				{
					result = currentComponent;
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// T is unconstrained here, so an interface type can be searched for; an object inactive in
		/// the hierarchy is skipped unless includeInactive is true, and this also hides every
		/// descendant of an inactive root.
		/// </summary>
		public static T Get<T>(this Scene scene, Predicate<T> predicate = null, bool includeInactive = false)
		{
			foreach (var rootGameObject in scene.GetRootGameObjects())
			{
				foreach (var transform in rootGameObject.transform.DeepChildren())
				{
					if (!transform.gameObject.activeInHierarchy && !includeInactive)
					{
						continue;
					}

					var component = transform.GetComponent<T>();
					if (component == null)
					{
						continue;
					}

					if (predicate.IsNullOrTrue(component))
					{
						// The first match, checking root objects in scene order, is returned.
						return component;
					}
				}
			}

			return default(T);
		}

		public static GameObject Get(this Scene scene, string name)
		{
			foreach (var rootGameObject in scene.GetRootGameObjects())
			{
				// FindDeepChild runs on each root in turn, and the first root that gives a hit
				// wins.
				var transform = rootGameObject.transform.FindDeepChild(name);
				if (transform != null)
				{
					return transform.gameObject;
				}
			}

			return null;
		}
	}
}
