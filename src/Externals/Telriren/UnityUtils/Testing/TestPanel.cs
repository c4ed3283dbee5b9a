/*
 * A component type with no members of its own, adding nothing to BehaviourBase.
 */
using Assets.Telriren.UnityTools.Behaviour;

namespace Externals.Telriren.UnityUtils.Testing
{
    public class TestPanel : BehaviourBase
    {
    }
}
