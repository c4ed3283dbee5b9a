/*
 * Runs queued cancelable tasks one at a time, awaiting each before taking the next. TryCancel
 * stops further tasks from being taken and cancels the one in progress.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Assets.Telriren.UnityUtils.Extensions;

namespace Externals.Telriren.UnityUtils.Threading
{
    public class CancelableQueue : ICancelableTask
    {
        private readonly Queue<ICancelableTask> _cancelableTasks = new Queue<ICancelableTask>();
        private ICancelableTask _current;
        private bool _isCanceled;

        public void Enqueue(ICancelableTask task)
        {
            _cancelableTasks.Enqueue(task);
        }

        public async Task Run()
        {
            while (!_cancelableTasks.IsEmpty() && !_isCanceled)
            {
                _current = _cancelableTasks.Dequeue();
                await _current.Run();
                _current = null;
            }

            // Reached when the current task returns normally after a cancel, or when cancel came
            // before Run.
            if (_isCanceled)
                throw new TaskCanceledException();
        }

        public void TryCancel()
        {
            _isCanceled = true;
            _current?.TryCancel();
        }
    }
}
