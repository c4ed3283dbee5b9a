/*
 * Returns the per-axis sign of a vector, but replaces a zero component with 1, so (0, -3) gives x
 * = 1.
 */
using Assets.Telriren.UnityUtils.UnityExtensions;
using UnityEngine;

namespace Brabedex.Scripts.Extensions
{
    public static class BrabedexVector2Extensions
    {
        public static Vector2 SignsNoZero(this Vector2 value)
        {
            var result = value.Signs();
            if (result.x == 0)
                result.x = 1;
            if (result.y == 0)
                result.y = 1;
            return result;
        }
    }
}
