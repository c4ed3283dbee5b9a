using System;

namespace Telriren2D.Util.Resources
{
	/// <summary>
	/// IDisposable whose Dispose(bool) runs once, however often Dispose is called.
	/// </summary>
	public abstract class DisposableBase : IDisposable
	{
		private bool _isDisposed;

		public void Dispose()
		{
			if (_isDisposed)
			{
				return;
			}
			_isDisposed = true;
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
		}
	}
}
