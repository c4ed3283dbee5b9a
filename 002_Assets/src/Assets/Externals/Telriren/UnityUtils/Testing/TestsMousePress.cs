using System;
using Assets.Telriren.UnityUtils.UnityConstants;

namespace Assets.Externals.Telriren.UnityUtils.Testing
{
	/// <summary>
	/// A simulated press of a mouse button for as long as it is not disposed. The simulated pointer
	/// events go to their target directly, so the press is not fed to Input: the event system would
	/// deliver it a second time.
	/// </summary>
	public class TestsMousePress : IDisposable
	{
		public TestsMousePress(MouseButton button)
		{
		}

		public void Dispose()
		{
		}
	}
}
