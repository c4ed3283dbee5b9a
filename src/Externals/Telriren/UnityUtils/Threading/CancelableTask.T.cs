/*
 * Wraps a task so the awaiting caller can stop waiting on it. Run queues a pool work item that
 * polls every millisecond while IsRunning holds for both the wrapped task and the completion. It
 * then hands on the task's fault, cancellation or result. TryCancel cancels only the completion;
 * the wrapped task is left running.
 */
using System.Threading;
using System.Threading.Tasks;
using Externals.Telriren.UnityUtils.Extensions;

namespace Externals.Telriren.UnityUtils.Threading
{
    public class CancelableTask<T> : ICancelableTask<T>
    {
        private readonly Task<T> _task;
        private TaskCompletionSource<T> _completion;

        public CancelableTask(Task<T> task)
        {
            _task = task;
        }

        public async Task<T> Run()
        {
            _completion = new TaskCompletionSource<T>();

            ThreadPool.QueueUserWorkItem(DoRun);

            return await _completion.Task;
        }

        /// <summary>
        /// Needs Run first, since the completion is created there.
        /// </summary>
        public void TryCancel()
        {
            _completion.TrySetCanceled();
        }

        private void DoRun(object state)
        {
            while (_task.IsRunning() && _completion.Task.IsRunning())
                Thread.Sleep(1);
            // The Try calls do nothing if the completion was already canceled. A failure of the
            // wrapped task is handed to the awaiting caller.
            if (_task.IsFaulted)
                _completion.TrySetException(_task.Exception.InnerExceptions);
            else if (_task.IsCanceled)
                _completion.TrySetCanceled();
            else
                _completion.TrySetResult(_task.Result);
        }
    }
}
