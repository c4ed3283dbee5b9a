/*
 * Helpers on GameObject for finding and adding components, destroying children, and checking UI
 * focus and interactability. The lookups use Unity's overloaded null test, so a destroyed
 * component counts as missing. IsChildHasFocus and IsInteractable walk up the parent chain from a
 * starting object.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Telriren.UnityTools.UnityExtensions {

    public static class GameObjectExtensions {
        public static T GetAnimatorBehaviour<T>(this GameObject gameObject) where T : StateMachineBehaviour {
            // Throws when the object has no Animator, because GetBehaviour is then called on null.
            return gameObject.GetComponent<Animator>().GetBehaviour<T>();
        }

        public static bool HasComponent<T>(this GameObject gameObject) {
            // The Type-based lookup lets T be an interface as well as a component class.
            return gameObject.GetComponent(typeof(T)) != null;
        }

        public static Rigidbody2D Rigidbody2D(this GameObject gameObject) {
            return gameObject.GetComponent<Rigidbody2D>();
        }


        /**
         * If GameObject doesn't have component, then it will be added.
         * @return Returns either new added or existing component.
         */
        public static Component ForceComponent(this GameObject gameObject, Type type) {
            Component component = gameObject.GetComponent(type);
            if (component == null) {
                component = gameObject.AddComponent(type);
            }
            return component;
        }
        public static T ForceComponent<T>(this GameObject gameObject) where T : Component {
            var component = gameObject.GetComponent<T>();
            if (component == null) {
                component = gameObject.AddComponent<T>();
            }
            return component;
        }

        public static void DestroyAllChildren( this GameObject gameObject) {
            // Runs from the last child to the first, so indices stay valid when DestroyImmediate
            // removes children at once.
            for (int i = gameObject.transform.childCount - 1; i >= 0; i--) {
                var child = gameObject.transform.GetChild(i);
                if(child != null) {
                    // Destroy takes effect later in the frame, so the children still exist right
                    // after this returns.
                    child.gameObject.Destroy();
                }
            }
        }
        public static void DestroyAllChildrenImmediate( this GameObject gameObject) {
            for (int i = gameObject.transform.childCount - 1; i >= 0; i--) {
                var child = gameObject.transform.GetChild(i);
                if(child != null) {
                    child.gameObject.DestroyImmediate();
                }
            }
        }
        public static void Destroy(this GameObject gameObject) {
            UnityEngine.Object.Destroy(gameObject);
        }
        public static void DestroyImmediate(this GameObject gameObject) {
            UnityEngine.Object.DestroyImmediate(gameObject);
        }
        public static void DontDestroyOnLoad(this GameObject gameObject) {
            UnityEngine.Object.DontDestroyOnLoad(gameObject);
        }
        
        /// <summary>
        /// True when the selected object is this object or one of its descendants, found by walking
        /// up from the selection; throws when no EventSystem is current.
        /// </summary>
        public static bool IsChildHasFocus(this GameObject gameObject){
            var result = false;
            var current = EventSystem.current.currentSelectedGameObject;
            while(current != null) {
                if(current == gameObject) {
                    result = true;
                    break;
                }
                current = current.transform.parent?.gameObject;
            }
            return result;
        }

        /// <summary>
        /// Result comes from the nearest CanvasGroup on the object or its ancestors that is not
        /// interactable or that ignores parent groups, and is true when no group stops the climb.
        /// </summary>
        public static bool IsInteractable(this GameObject gameObject) {
            var isInteractable = true;
            var canvasGroup = gameObject.transform.GetComponentInParent<CanvasGroup>();
            // Climbs while the groups allow interaction and inherit from their parents. For
            // example, if the inner group is interactable but an outer one is not, the loop stops
            // at the outer group and the result is false.
            while (canvasGroup != null && canvasGroup.interactable && !canvasGroup.ignoreParentGroups) {
                // The search starts at the parent so the same group is not found again.
                canvasGroup = canvasGroup.transform.parent?.GetComponentInParent<CanvasGroup>();
            }

            if (canvasGroup != null) {
                isInteractable = canvasGroup.interactable;
            }

            return isInteractable;
        }
    }
}
