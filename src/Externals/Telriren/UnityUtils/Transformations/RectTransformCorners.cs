/*
 * Caches a RectTransform's world-space corners and works out a world point for an anchor from
 * them. Corners change only on Refresh, so calling GetAnchorPosition with refresh false uses the
 * last captured corners.
 */
using Assets.Telriren.UnityUtils.UI.Utils;
using UnityEngine;

namespace Externals.Telriren.UnityUtils.Transformations
{
    public class RectTransformCorners
    {
        private readonly RectTransform _transform;
        public readonly Vector3[] Corners = RectTransformUtil.CreateCornersArray();

        public RectTransformCorners(RectTransform transform)
        {
            _transform = transform;
        }

        public void Refresh()
        {
            _transform.GetWorldCorners(Corners);
        }

        public Vector3 GetAnchorPosition(Vector2 anchor, bool refresh)
        {
            TryRefresh(refresh);

            return RectTransformUtil.GetWorldAnchor(Corners, anchor);
        }

        private void TryRefresh(bool refresh)
        {
            if (refresh)
                Refresh();
        }
    }
}
