/*
 * Wraps Tweener.Start so callers get the duration from EffectConstants, default or fast, without
 * passing a time themselves.
 */
using Assets.Brabedex.Scripts.Constants;
using Telriren2D.Effects.Tweening;
using UnityEngine;

namespace Brabedex.Scripts.Extensions
{
    /// <summary>
    /// Shorthands that start a tween with the project's default or fast duration.
    /// </summary>
    public static class BrabedexTweenerExtensions
    {
        public static TweenObject Start(this Tweener tweener, int? tag = null)
        {
            return tweener.Start(EffectConstants.DefaultTime, tag);
        }

        /// <summary>
        /// Uses EffectConstants.FastTime instead of the default duration, and passes the optional
        /// tag through unchanged.
        /// </summary>
        public static TweenObject Fast(this Tweener tweener, int? tag = null)
        {
            return tweener.Start(EffectConstants.FastTime, tag);
        }

        /// <summary>
        /// Forwards a target object in place of a tag, still with the default duration.
        /// </summary>
        public static TweenObject Start(this Tweener tweener, object target)
        {
            return tweener.Start(EffectConstants.DefaultTime, target);
        }
    }
}
