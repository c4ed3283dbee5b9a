using System;

namespace Externals.Telriren.UnityUtils.Utils
{
	/// <summary>
	/// Gives an item's value a new value for a using block and puts the old one back on Dispose.
	/// </summary>
	public abstract class UsingValueBase<TItem, TValue> : IDisposable
	{
		private readonly TValue _oldValue;

		protected TItem Item { get; }

		protected UsingValueBase(TItem item, TValue newValue)
		{
			Item = item;
			_oldValue = GetValue();
			SetValue(newValue);
		}

		protected abstract TValue GetValue();

		protected abstract void SetValue(TValue value);

		public void Dispose()
		{
			SetValue(_oldValue);
		}
	}
}
