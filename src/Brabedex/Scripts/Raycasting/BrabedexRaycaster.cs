/*
 * Event-system raycaster that hits 2D colliders from a camera and reports each hit with its
 * SpriteRenderer sorting layer and order. Raycast builds the camera ray, queries all 2D
 * intersections through ReflectionMethodsCache and appends one RaycastResult per hit.
 */
using Brabedex.Scripts.UI.Interaction.ObjectManipulation;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Brabedex.Scripts.Raycasting
{
    [AddComponentMenu("Event/Brabedex Raycaster")]
    [RequireComponent(typeof(Camera))]
    public class BrabedexRaycaster : PhysicsRaycaster
    {
        protected BrabedexRaycaster()
        {
        }

        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            // Without a camera, or without the cached 2D intersection method below, nothing is
            // appended.
            if (eventCamera == null)
            {
                return;
            }

            Ray ray = new Ray();
            float distToClipPlane = 0;
            ComputeRayAndDistance(eventData, ref ray, ref distToClipPlane);

            if (ReflectionMethodsCache.Singleton.getRayIntersectionAll == null)
            {
                return;
            }

            // finalEventMask limits hits to layers both the camera renders and the event mask
            // allows.
            RaycastHit2D[] hits = ReflectionMethodsCache.Singleton.getRayIntersectionAll(ray, distToClipPlane, finalEventMask);

            if (hits.Length == 0)
            {
                return;
            }

            for (int index = 0, length = hits.Length; index < length; index++)
            {
                // Sorting layer and order let the event system rank overlapping sprites; hits
                // without a SpriteRenderer use 0 for both.
                var renderer = hits[index].collider.gameObject.GetComponent<SpriteRenderer>();

                // index is the list position the result will take, so it stays unique when other
                // raycasters appended first.
                var result = new RaycastResult
                {
                    gameObject = hits[index].collider.gameObject,
                    module = this,
                    distance = Vector3.Distance(this.eventCamera.transform.position, hits[index].point),
                    worldPosition = hits[index].point,
                    worldNormal = hits[index].normal,
                    screenPosition = eventData.position,
                    index = resultAppendList.Count,
                    sortingLayer = renderer == null ? 0 : renderer.sortingLayerID,
                    sortingOrder = renderer == null ? 0 : renderer.sortingOrder
                };
                resultAppendList.Add(result);
            }
        }
    }
}
