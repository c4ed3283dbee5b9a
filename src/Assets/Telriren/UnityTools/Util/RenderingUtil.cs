/*
 * Turns mesh rendering on or off for a transform's hierarchy.
 */
using UnityEngine;

namespace Assets.Telriren.UnityTools.Util {
    public static class RenderingUtil {
        public static void SetChildrenMeshEnabled(Transform transform, bool enabled) {
            // The result also includes the transform's own MeshRenderer, and by default it leaves
            // out renderers on inactive objects.
            var childMeshes = transform.GetComponentsInChildren<MeshRenderer>();
            foreach (var childMesh in childMeshes)
            {
                childMesh.enabled = enabled;
            }
        }
    }
}
