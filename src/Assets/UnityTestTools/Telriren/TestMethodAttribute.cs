/*
 * Marks a method as a test, at most once per method, and overriding methods inherit the mark.
 */
using System;

namespace Assets.UnityTestTools.Telriren
{
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
	public class TestMethodAttribute : Attribute
	{
	}
}
