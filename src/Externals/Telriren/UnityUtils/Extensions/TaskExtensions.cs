using System;
using System.Threading.Tasks;
using UnityEngine;

namespace Externals.Telriren.UnityUtils.Extensions
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Logs any exception of the task; the returned task never faults.
        /// </summary>
        public static async Task LogExceptions(this Task task)
        {
            try
            {
                await task;
            }
            catch (Exception exception)
            {
                Debug.LogException(exception);
            }
        }

        /// <summary>
        /// A cancelled task completes normally; other exceptions pass through.
        /// </summary>
        public static async Task MuteCancelException(this Task task)
        {
            try
            {
                await task;
            }
            catch (OperationCanceledException)
            {
            }
        }

        public static bool IsRunning(this Task task)
        {
            return !task.IsCompleted;
        }
    }
}
