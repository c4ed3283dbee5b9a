/*
 * Runs an external process as a Task that can be canceled. Run starts the process and a thread
 * pool work item that waits for it to exit, logs any redirected output and error text to the Unity
 * console, then completes the task. TryCancel kills the process and cancels the task at once. The
 * waiting thread then sees the flag and closes the process without logging or setting a result.
 * Run must come before TryCancel, and each Run replaces the process and task.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Assets.Telriren.UnityTools.UnityExtensions;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Externals.Telriren.UnityUtils.Threading
{
    public class CancelableProcess : ICancelableTask
    {
        private readonly ProcessStartInfo _startInfo;
        private Process _process;
        private TaskCompletionSource<bool> _completion;
        private bool _isCanceled;

        public bool LogErrorToOutput = false;

        public CancelableProcess(ProcessStartInfo startInfo)
        {
            _startInfo = startInfo;
        }

        public Task Run()
        {
            _process = Process.Start(_startInfo);
            _completion = new TaskCompletionSource<bool>();

            // Waiting on a pool thread keeps the blocking WaitForExit off the caller's thread.
            ThreadPool.QueueUserWorkItem(WaitProcess);

            return _completion.Task;
        }

        public void TryCancel()
        {
            if (_process == null)
                throw new Exception("Process has not been started");
            if (_process.HasExited)
                throw new Exception("Process has been completed");

            _isCanceled = true;
            _process.Kill();
            _completion.TrySetCanceled();
        }

        private void WaitProcess(object state)
        {
            Task<string> outputRead = null;
            Task<string> errorRead = null;
            // A stream can only be read when it is redirected, which requires UseShellExecute to
            // be false.
            if (!_startInfo.UseShellExecute)
            {
                if (_startInfo.RedirectStandardOutput)
                    outputRead = _process.StandardOutput.ReadToEndAsync();
                if (_startInfo.RedirectStandardError)
                    errorRead = _process.StandardError.ReadToEndAsync();
            }

            _process.WaitForExit();

            // After a cancel the task is already canceled, and SetResult would throw on it, so the
            // work item only closes the process.
            if (_isCanceled)
            {
                _process.Close();
                return;
            }

            if (outputRead != null && !outputRead.Result.IsEmpty())
                Debug.Log(outputRead.Result);

            if (errorRead != null && !errorRead.Result.IsEmpty())
            {
                if (LogErrorToOutput)
                    Debug.Log(errorRead.Result);
                else
                    Debug.LogError(errorRead.Result);
            }

            _process.Close();
            _completion.SetResult(true);
        }
    }
}
