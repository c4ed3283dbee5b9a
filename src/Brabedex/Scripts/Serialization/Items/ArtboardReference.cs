/*
 * Points at an artboard and is serialized as the artboard's name only. ArtboardName reports the
 * live artboard's name while it is alive, and otherwise the stored name. After reading, the name
 * waits in _artboardName until Restore looks it up on the item's symbol, and SetArtboard then
 * swaps it for the artboard itself.
 */
using Assets.Externals.Telriren.UnityUtils.Symbols.WorkspaceItem;
using Assets.Brabedex.Scripts.Serialization.Json;
using Assets.Brabedex.Scripts.UI;
using Assets.Telriren.UnityUtils.Threading;
using FullSerializer;
using UnityEngine;

namespace Brabedex.Scripts.Serialization.Items
{
	[JsonTypeName("ArtboardReference")]
	public struct ArtboardReference
	{
		private const int NoArtboardIndex = -1;

		private Artboard _artboard;

		[fsIgnore]
		private string _artboardName;

		[fsIgnore]
		public Artboard Artboard
		{
			get => _artboard;
			private set => _artboard = value;
		}

		[fsProperty]
		public string ArtboardName
		{
			get
			{
				if (!IsAlive)
				{
					return this._artboardName;
				}
				return Artboard.ItemName;
			}
			set
			{
				this._artboardName = value;
			}
		}

		/// <summary>
		/// Off the main thread only the null check applies; Artboard.IsAlive is consulted only on
		/// the main thread.
		/// </summary>
		public bool IsAlive => Artboard != null && (!MainThread.IsMainThread || Artboard.IsAlive);

		public bool DontChange => Artboard == null;

		public int Index => IsAlive ? Artboard.Index : NoArtboardIndex;

		public ArtboardReference(Artboard artboard) : this()
		{
			Artboard = artboard;
		}

		public void SetArtboard(Artboard artboard)
		{
			Artboard = artboard;
			_artboardName = null;
		}

		/// <summary>
		/// Being a struct, this changes only the copy it is called on, so callers must keep the
		/// returned value.
		/// </summary>
		public ArtboardReference Restore(SymbolItem item)
		{
			if (Artboard == null && _artboardName != null)
			{
				var symbol = item.SymbolData.GetSymbol();
				SetArtboard(symbol.GetArtboard(_artboardName));
			}

			return this;
		}

		public static bool operator ==(ArtboardReference a, ArtboardReference b)
		{
			return Equals(a, b);
		}

		public static bool operator !=(ArtboardReference a, ArtboardReference b)
		{
			return !(a == b);
		}

		private bool Equals(ArtboardReference other)
		{
			// Two references with the same artboard but different pending names are unequal. The
			// hash uses only the artboard, which stays consistent because equal values always
			// share it.
			return Equals(Artboard, other.Artboard) && Equals(this._artboardName, other._artboardName);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != this.GetType()) return false;
			return Equals((ArtboardReference) obj);
		}

		public override int GetHashCode()
		{
			return Artboard != null ? Artboard.GetHashCode() : 0;
		}
	}
}
