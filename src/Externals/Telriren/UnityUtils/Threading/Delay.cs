/*
 * Exposes a static Wait that passes the singleton Instance and the time to TaskUtil.Wait.
 */
using System.Threading.Tasks;
using Assets.Telriren.UnityUtils.Architecture;
using Assets.Telriren.UnityUtils.Threading;

namespace Externals.Telriren.UnityUtils.Threading
{
    public class Delay : SelfCreatingSingleton<Delay>
    {
        public static Task Wait(float time)
        {
            return TaskUtil.Wait(Instance, time);
        }
    }
}
