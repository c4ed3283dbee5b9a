using System;
using System.Collections.Generic;
using Assets.Brabedex.Scripts.Serialization.Symbols;
using Assets.Telriren.UnityTools.UnityExtensions;
using Assets.Telriren.UnityUtils.UI;

namespace Brabedex.Scripts.WorkspaceParts
{
	/// <summary>
	/// The trail of symbols opened one inside another, shown while it is longer than one.
	/// </summary>
	public class SymbolPath : RectTransformBehaviour
	{
		private readonly List<SymbolData> _symbols = new List<SymbolData>();

		public event Action ChangeEvent;

		public IReadOnlyList<SymbolData> Symbols => _symbols;

		/// <summary>
		/// A symbol on the trail cuts the trail after it; another one is appended.
		/// </summary>
		public void Open(SymbolData symbol)
		{
			var index = _symbols.IndexOf(symbol);
			if (index >= 0)
			{
				_symbols.RemoveRange(index + 1, _symbols.Count - index - 1);
			}
			else
			{
				_symbols.Add(symbol);
			}
			Refresh();
		}

		public void Set(IEnumerable<SymbolData> symbols)
		{
			_symbols.Clear();
			_symbols.AddRange(symbols);
			Refresh();
		}

		private void Refresh()
		{
			IsVisible = _symbols.Count > 1;
			ChangeEvent.Dispatch();
		}
	}
}
