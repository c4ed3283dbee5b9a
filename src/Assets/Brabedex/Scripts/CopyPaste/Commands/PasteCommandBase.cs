/*
 * Base for paste commands. It holds PasteItemData entries that each place one serialized item at
 * an insert position using the shared DeserializationConfig. Execute inserts every item, refreshes
 * the shown artboards, restores dependent data in a second pass and selects the result. Undo
 * removes the items in reverse order.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Brabedex.Scripts.Serialization;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Telriren.UnityUtils.Extensions;
using Brabedex.Scripts.Commands;
using Brabedex.Scripts.Serialization;

namespace Assets.Brabedex.Scripts.CopyPaste.Commands
{
	/// <summary>
	/// Command to paste items from clipboard or file to specified target.
	/// </summary>
	public abstract class PasteCommandBase : Command, IPasteCommand
	{
		private readonly List<PasteItemData> _items = new List<PasteItemData>();
		/// <summary>
		/// Pasted items keep their artboard position but do not get their saved id restored;
		/// subclasses may change these flags in their constructors, before execution.
		/// </summary>
		protected readonly DeserializationConfig DeserializationConfig = new DeserializationConfig
		{
			RestorePositionInArtboard = true,
			RestoreId = false
		};

		protected PasteCommandBase(Workspace workspace, List<ISerializedItemData> items) : this(workspace)
		{
			AddItems(items);
		}

		/// <summary>
		/// SketchId and IsHome are skipped when the pasted data is deserialized.
		/// </summary>
		protected PasteCommandBase(Workspace workspace) : base(workspace)
		{
			DeserializationConfig.IgnoreProperty(ItemProperty.SketchId);
			DeserializationConfig.IgnoreProperty(ItemProperty.IsHome);
		}

		public List<ItemBase> GetPastedItems()
		{
			return _items.Select(i => i.PastedItem).ToList();
		}
		
		/// <summary>
		/// This is called from the base constructor, so a GetInsertPosition override runs before
		/// the derived constructor body.
		/// </summary>
		private void AddItems(List<ISerializedItemData> items)
		{
			var insertData = Workspace.CopyPaste.GetInsertData();
			foreach (var item in items)
			{
				var insertPosition = GetInsertPosition(insertData, item);
				AddItem(item, insertPosition);
			}
		}

		protected void AddItem(ISerializedItemData item, InsertPosition insertPosition)
		{
			var data = new PasteItemData(item, insertPosition, DeserializationConfig);
			AddItem(data);
		}
		
		
		protected void AddItem(PasteItemData pasteItemData)
		{
			_items.Add(pasteItemData);
		}

		protected virtual InsertPosition GetInsertPosition(InsertData insertData, ISerializedItemData item)
		{
			return insertData.Get(item);
		}
		
		protected override void DoExecute()
		{
			foreach (var item in _items)
			{
				item.Execute(Workspace);
			}

			Workspace.ShowCurrentArtboards();
			
			// Runs as a separate pass once all items are placed; the flag limits it to the first
			// execution.
			foreach (var item in _items)
			{
				item.RestoreItemsDependent(Workspace, WasUndone);
			}

			Workspace.Selection.SelectItems(GetPastedItems());
		}

		protected override void DoUndo()
		{
			foreach (var item in _items.ReverseForEach())
			{
				item.Undo(Workspace);
			}

			Workspace.ShowCurrentArtboards();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			foreach (var item in _items)
			{
				item.Dispose();
			}
		}
	}
}
