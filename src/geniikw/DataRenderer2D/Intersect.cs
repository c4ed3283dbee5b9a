using UnityEngine;

namespace geniikw.DataRenderer2D
{
    /// <summary>
    /// Line helpers for lines given as a point and a direction vector.
    /// </summary>
    public class Intersect
    {
        /// <summary>
        ///  예제 코드 https://stackoverflow.com/questions/2316490/the-algorithm-to-find-the-point-of-intersection-of-two-3d-line-segment
        ///  이 사이트에서 퍼옴
        /// </summary>
        /// <param name="intersection"> 교점 </param>
        /// <param name="linePoint1"></param>
        /// <param name="lineVec1"> linePoint1에서 lineVec1 방향으로 </param>
        /// <param name="linePoint2"></param>
        /// <param name="lineVec2"> linePoint2에서 lineVec2 방향으로 </param>
        /// <returns> 교점이 있으면 true 리턴</returns>
        public static bool LineLineIntersection(out Vector3 intersection, Vector3 linePoint1, Vector3 lineVec1, Vector3 linePoint2, Vector3 lineVec2)
        {

            Vector3 lineVec3 = linePoint2 - linePoint1;
            Vector3 crossVec1and2 = Vector3.Cross(lineVec1, lineVec2);
            Vector3 crossVec3and2 = Vector3.Cross(lineVec3, lineVec2);

            // Zero when lineVec3 lies in the plane of both directions, meaning the lines are
            // coplanar.
            float planarFactor = Vector3.Dot(lineVec3, crossVec1and2);

            // Requires coplanar, non-parallel lines; parallel or skew lines return false with a
            // zero intersection.
            if ((Mathf.Abs(planarFactor) < 0.0001f) && crossVec1and2.sqrMagnitude > 0.0001f)
            {

                // s is the step along lineVec1. Example: lines from (0,0,0) along (1,0,0) and from
                // (2,-1,0) along (0,1,0) give s = 2, point (2,0,0).
                float s = Vector3.Dot(crossVec3and2, crossVec1and2) / crossVec1and2.sqrMagnitude;
                intersection = linePoint1 + (lineVec1 * s);
                return true;
            }
            else
            {
                intersection = Vector3.zero;
                return false;
            }
        }

        /// <summary>
        ///  예제 코드 https://stackoverflow.com/questions/2316490/the-algorithm-to-find-the-point-of-intersection-of-two-3d-line-segment
        ///  이 사이트에서 퍼옴
        /// </summary>
        /// <param name="closestPointLine1"></param>
        /// <param name="closestPointLine2"></param>
        /// <param name="linePoint1"> linePoint1에서 </param>
        /// <param name="lineVec1"> lineVec1 방향으로 </param>
        /// <param name="linePoint2"> linePoint2에서 </param>
        /// <param name="lineVec2"> lineVec2 방향으로 </param>
        public static bool ClosestPointsOnTwoLines(out Vector3 closestPointLine1, out Vector3 closestPointLine2, Vector3 linePoint1, Vector3 lineVec1, Vector3 linePoint2, Vector3 lineVec2)
        {
            // Matching start points are returned as-is, even when the directions differ.
            if ((linePoint1 - linePoint2).sqrMagnitude < Mathf.Epsilon)
            {
                closestPointLine1 = linePoint1;
                closestPointLine2 = linePoint2;
                return true;
            }

            closestPointLine1 = Vector3.zero;
            closestPointLine2 = Vector3.zero;

            float a = Vector3.Dot(lineVec1, lineVec1);//내적
            float b = Vector3.Dot(lineVec1, lineVec2);//내적
            float e = Vector3.Dot(lineVec2, lineVec2);//내적

            // d is zero only for parallel or zero-length direction vectors; then no unique closest
            // pair exists.
            float d = a * e - b * b;

            if (d != 0.0f)
            {

                Vector3 r = linePoint1 - linePoint2;
                float c = Vector3.Dot(lineVec1, r);
                float f = Vector3.Dot(lineVec2, r);

                // s and t are parameters along each line, unbounded, so the points may lie outside
                // any segment.
                float s = (b * f - c * e) / d;
                float t = (a * f - c * b) / d;

                closestPointLine1 = linePoint1 + lineVec1 * s;
                closestPointLine2 = linePoint2 + lineVec2 * t;

                return true;
            }
            else
            {
                return false;
            }
        }

    }
}
