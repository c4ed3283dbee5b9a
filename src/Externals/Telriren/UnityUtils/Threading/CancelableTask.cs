/*
 * Adapts a plain Task to the generic wrapper by awaiting it and yielding true; Run hides the base
 * Run to return a plain Task.
 */
using System.Threading.Tasks;

namespace Externals.Telriren.UnityUtils.Threading
{
    public class CancelableTask : CancelableTask<bool>
    {
        public CancelableTask(Task task) : base(ToBoolTask(task))
        {}

        private static async Task<bool> ToBoolTask(Task task)
        {
            await task;
            return true;
        }

        public new async Task Run()
        {
            await base.Run();
        }
    }
}
