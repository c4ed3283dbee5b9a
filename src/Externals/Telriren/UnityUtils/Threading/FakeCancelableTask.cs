/*
 * Runs the action synchronously inside Run and returns a completed task. TryCancel does nothing,
 * so a started action always runs to its end.
 */
using System;
using System.Threading.Tasks;

namespace Externals.Telriren.UnityUtils.Threading
{
    public class FakeCancelableTask : ICancelableTask
    {
        private readonly Action _action;

        public FakeCancelableTask(Action action)
        {
            _action = action;
        }

        public void TryCancel()
        {
        }

        public Task Run()
        {
            _action();
            return Task.CompletedTask;
        }
    }
}
