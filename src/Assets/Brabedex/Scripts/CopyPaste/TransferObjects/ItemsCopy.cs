/*
 * Copied items in transferable form: their serialized data, every symbol used inside them
 * (including symbols nested inside those symbols) keyed by name, and the media of rectangles that
 * have a media file. Symbols and media are gathered before serialization and deduplicated by name
 * and by file name. It also reports which copied symbols clash with the workspace's symbols.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Externals.Telriren.UnityUtils.Symbols.WorkspaceItem;
using Assets.Brabedex.Scripts.Media;
using Assets.Brabedex.Scripts.Serialization;
using Assets.Brabedex.Scripts.Serialization.Json;
using Assets.Brabedex.Scripts.Serialization.Symbols;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;
using FullSerializer;
using JetBrains.Annotations;
using Brabedex.Scripts.Serialization.Media;

namespace Assets.Brabedex.Scripts.CopyPaste.TransferObjects
{
	[JsonTypeName("Items")]
	public class ItemsCopy
	{
		public List<ISerializedItemData> Items = new List<ISerializedItemData>();
		public Dictionary<string, SymbolData> Symbols = new Dictionary<string, SymbolData>();
		public readonly CopyMediaData Media;
		/// <summary>
		/// Not serialized and filled only while building from items, so a deserialized copy starts
		/// with an empty set.
		/// </summary>
		[fsIgnore] private readonly HashSet<string> _addedMedia = new HashSet<string>();
		public ItemsCopy(MediaManager manager)
		{
			Media = new CopyMediaData(manager.ResourcesPath);
		}
		
		public ItemsCopy(MediaManager manager, [NotNull] IEnumerable<ItemBase> items) : this(manager)
		{
			foreach (var item in items)
			{
				AddSymbolsAndMedia(item);
			}

			// items is enumerated twice, here and in the loop above, so it must yield the same
			// items both times.
			Items.AddRange(items.Select(i => i.Serialize(null)));
		}

		public bool IsAnySymbolParentOf(Workspace workspace, SymbolData data)
		{
			return Symbols.Values.Any(s => workspace.Symbols.Relations.IsParentOf(s, data));
		}
		
		public List<ConflictingSymbol> GetConflictingSymbols(Workspace workspace, bool ignoreVersion)
		{
			var conflictingSymbols = new List<ConflictingSymbol>();
			
			foreach (var symbolData in Symbols)
			{
				var currentSymbol = workspace.Symbols.FindByName(symbolData.Key);
				if (currentSymbol != null)
				{
					// A name match is a conflict when the versions differ or ignoreVersion is
					// true; both at version 3 is no conflict unless ignoreVersion is set. Names
					// absent from the workspace never conflict.
					if (ignoreVersion || currentSymbol.Version != symbolData.Value.Version)
					{
						conflictingSymbols.Add(new ConflictingSymbol(currentSymbol, symbolData.Value));
					}
				}
				
			}

			return conflictingSymbols;
		}
		
		private void AddSymbolsAndMedia(ItemBase item)
		{
			foreach (var child in item)
			{
				if (child is SymbolItem symbol)
				{
					TryAddSymbol(symbol.SymbolData);
				}
				if (child is Rectangle rectangle && rectangle.MediaFile != null)
				{
					TryAddMedia(rectangle.Media.Resource);
				}
			}
		}

		private void TryAddMedia(MediaResource media)
		{
			if (!_addedMedia.Contains(media.ResourceFileName))
			{
				_addedMedia.Add(media.ResourceFileName);
				Media.Add(media.Serialize());
			}
		}

		private void TryAddSymbol(SymbolData symbol)
		{
			// The symbol is recorded before its contents are walked, so a symbol reached again,
			// even through itself, is not walked twice.
			if (!Symbols.ContainsKey(symbol.Name))
			{
				Symbols.Add(symbol.Name, symbol);
				AddSymbolsAndMedia(symbol.GetSymbol().Root);
			}
		}
	}
}
