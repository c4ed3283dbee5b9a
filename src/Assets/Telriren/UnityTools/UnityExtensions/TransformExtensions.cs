using System.Collections.Generic;
using UnityEngine;

namespace Assets.Telriren.UnityTools.UnityExtensions
{
    public static class TransformExtensions
    {
        /// <summary>
        /// The first object named so in this object's tree, this object included, searched depth
        /// first; null when there is none.
        /// </summary>
        public static Transform FindDeepChild(this Transform transform, string name)
        {
            foreach (var child in transform.DeepChildren())
            {
                if (child.name == name)
                {
                    return child;
                }
            }

            return null;
        }

        /// <summary>
        /// This transform and every descendant, parents before their children.
        /// </summary>
        public static IEnumerable<Transform> DeepChildren(this Transform transform)
        {
            yield return transform;
            for (var i = 0; i < transform.childCount; i++)
            {
                foreach (var child in transform.GetChild(i).DeepChildren())
                {
                    yield return child;
                }
            }
        }

        /// <summary>
        /// Sets the given parts of the local position and keeps the others.
        /// </summary>
        public static void SetLocalPosition(this Transform transform, float? x = null, float? y = null, float? z = null)
        {
            var position = transform.localPosition;
            transform.localPosition = new Vector3(x ?? position.x, y ?? position.y, z ?? position.z);
        }

        /// <summary>
        /// Sets x and y of the local position and keeps z.
        /// </summary>
        public static void SetLocalPositionXY(this Transform transform, Vector2 position)
        {
            transform.SetLocalPosition(position.x, position.y);
        }

        /// <summary>
        /// This transform's origin in the container's local space.
        /// </summary>
        public static Vector3 TransformZeroPoint(this Transform transform, Transform container)
        {
            return container.InverseTransformPoint(transform.position);
        }
    }
}
