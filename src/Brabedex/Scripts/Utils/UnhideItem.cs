/*
 * Disposable scope that makes an item visible and restores its earlier hidden state on Dispose,
 * for use in a using block.
 */
using System;
using Assets.Brabedex.Scripts.WorkspaceItems;

namespace Brabedex.Scripts.Utils
{
	public struct UnhideItem : IDisposable
	{
		private readonly ItemBase _item;
		private readonly bool _wasHidden;

		public UnhideItem(ItemBase item)
		{
			_item = item;
			_wasHidden = _item.IsHidden;
			_item.IsHidden = false;
		}

		public void Dispose()
		{
			_item.IsHidden = _wasHidden;
		}
	}
}
