/*
 * Holds an object in place every LateUpdate. With no Container, it puts the object back at its
 * world position from Awake. With a Container, the stored point is turned through
 * Container.TransformPoint, so the object follows that container.
 */
using Assets.Telriren.UnityTools.Behaviour;
using Assets.Telriren.UnityTools.UnityExtensions;
using UnityEngine;

namespace Externals.Telriren.UnityUtils.Transformations
{
    public class StaticPosition : BehaviourBase
    {
        public Transform Container;
        /// <summary>
        /// World position when Container is null; otherwise a point in Container's local space.
        /// </summary>
        protected Vector3 InitialPosition;

        protected override void Awake()
        {
            base.Awake();
            if (Container == null)
                InitialPosition = transform.position;
            else
                InitialPosition = transform.TransformZeroPoint(Container);
        }

        public virtual void LateUpdate()
        {
            if (Container == null)
            {
                SetPosition(InitialPosition);
                return;
            }

            SetPosition(Container.TransformPoint(InitialPosition));
        }

        protected virtual void SetPosition(Vector3 position)
        {
            transform.position = position;
        }
    }
}
