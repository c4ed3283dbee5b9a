/*
 * Subclasses RectTransformBehaviour and adds no members of its own.
 */
using Assets.Telriren.UnityUtils.UI;

namespace Assets.Brabedex.Scripts.Library
{
    public class HierarchyHeader : RectTransformBehaviour
    {
    }
}
