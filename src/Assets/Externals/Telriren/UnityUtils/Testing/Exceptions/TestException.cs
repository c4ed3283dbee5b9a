using System;

namespace Assets.Externals.Telriren.UnityUtils.Testing.Exceptions
{
	/// <summary>
	/// An intended test failure (TestBehaviour.Fail), as opposed to an error in the test's code.
	/// </summary>
	public class TestException : Exception
	{
		public TestException(string message) : base(message)
		{
		}
	}
}
