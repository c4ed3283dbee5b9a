/*
 * Wraps one test method of a TestBehaviour. Run invokes it by reflection and races it against a
 * timeout; it sets State to Running and then to Success or Fail, and each set raises
 * StateChangeEvent. Errors reported through FailDelayed are held until the method ends and turn an
 * otherwise finished run into a failure; after each run they are cleared. IsEnabled records
 * whether the test is selected and raises EnabledChangeEvent only on a real change.
 */
using System;
using System.Reflection;
using System.Threading.Tasks;
using Assets.Externals.Telriren.UnityUtils.Testing;
using Assets.Externals.Telriren.UnityUtils.Testing.Exceptions;
using Assets.Telriren.UnityTools.UnityExtensions;
using UnityEngine;

namespace Assets.UnityTestTools.Telriren
{
	public class MethodTest
	{
		private const string NameFormat = "{0}:{1}";
		public readonly TestBehaviour Test;
		public readonly MethodInfo Method;
		private bool _isEnabled = true;
		private TestState _state;
		private string _delayedError;
		private string _delayedStacktrace;
		public event Action<MethodTest> StateChangeEvent;
		public event Action<MethodTest> EnabledChangeEvent;

		public MethodTest(TestBehaviour test, MethodInfo method)
		{
			Test = test;
			Method = method;
		}

		/// <summary>
		/// A method FailTest on DefaultTest gives "DefaultTest:FailTest".
		/// </summary>
		public string Name => NameFormat.FormatThis(Test.GetType().Name, Method.Name);

		public bool HasDelayedError => _delayedError != null;

		public void FailDelayed(Exception exception)
		{
			FailDelayed(exception.Message, exception.StackTrace);
		}

		/// <summary>
		/// Logs the error at once but only records it, and Run reads it after the method completes;
		/// a later call overwrites an earlier one.
		/// </summary>
		public void FailDelayed(string message, string stackTrace)
		{
			_delayedError = message;
			_delayedStacktrace = stackTrace;
			Debug.LogError($"{message} \n {stackTrace} ");
		}

		public string FailMessage { get; private set; }

		public TestItem View { get; private set; }

		public void SetView(TestItem testItem)
		{
			View = testItem;
		}

		public bool IsEnabled
		{
			get => _isEnabled;
			set
			{
				if (_isEnabled == value)
				{
					return;
				}

				_isEnabled = value;
				EnabledChangeEvent.Dispatch(this);
			}
		}

		public TestState State
		{
			get => _state;
			// Unlike IsEnabled, this raises StateChangeEvent even when the state is unchanged.
			set
			{
				_state = value;
				StateChangeEvent.Dispatch(this);
			}
		}

		public async Task Run(float timeout)
		{
			State = TestState.Running;
			try
			{
				// On timeout the method's task is left running while the test is marked failed.
				var test = ExecuteTestMethod();
				// A test that has not ended within the timeout, in seconds, fails.
				if (await Task.WhenAny(test, TestBehaviour.Wait(timeout)) != test)
					throw new TimeoutException("The test did not end in " + timeout + " s");
				// Awaiting the finished task rethrows its exception, if any, into the catch below.
				await test;
				FailMessage = _delayedError;
				State = HasDelayedError ? TestState.Fail : TestState.Success;
			}
			catch (Exception exception)
			{
				State = TestState.Fail;
				FailMessage = exception.Message;
				// Other exceptions get an extra line naming the method, and every exception is
				// then logged.
				if (!(exception is TestException))
				{
					Debug.LogError("Exception in " + Method.DeclaringType.Name + ":" + Method.Name);
				}

				Debug.LogException(exception);
			}

			// Runs after success and failure alike, so held errors do not carry into the next run.
			ClearDelayed();
		}

		private Task ExecuteTestMethod()
		{
			// Test methods must take no parameters and return a Task. A void method gives null,
			// and Run then fails the test.
			return (Task)Method.Invoke(Test, new object[] { });
		}

		/// <summary>
		/// Sets state and message directly, without running the method or touching held errors.
		/// </summary>
		public void Fail(string message)
		{
			State = TestState.Fail;
			FailMessage = message;
		}

		public void ClearDelayed()
		{
			_delayedError = null;
			_delayedStacktrace = null;
		}
	}
}
