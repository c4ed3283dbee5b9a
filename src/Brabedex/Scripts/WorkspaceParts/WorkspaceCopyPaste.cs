using System;
using System.IO;
using System.Linq;
using Assets.Brabedex.Scripts.Constants;
using Assets.Brabedex.Scripts.CopyPaste;
using Assets.Brabedex.Scripts.CopyPaste.Commands;
using Assets.Brabedex.Scripts.CopyPaste.TransferObjects;
using Assets.Brabedex.Scripts.Media;
using Assets.Brabedex.Scripts.Serialization.Items;
using Assets.Brabedex.Scripts.Serialization.Json;
using Assets.Brabedex.Scripts.Texts;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.UI.SymbolsList;
using Assets.Brabedex.Scripts.Utils;
using Brabedex.Scripts.Commands;
using Brabedex.Scripts.Serialization.Media;
using Debug = UnityEngine.Debug;

namespace Brabedex.Scripts.WorkspaceParts
{
	/// <summary>
	/// Copies the selection as clipboard text and pastes clipboard text, images and media files.
	/// </summary>
	public class WorkspaceCopyPaste
	{
		private readonly Workspace _workspace;

		public WorkspaceCopyPaste(Workspace workspace)
		{
			_workspace = workspace;
		}

		public InsertData GetInsertData()
		{
			return new InsertData(_workspace);
		}

		/// <summary>
		/// The selected items with the symbols (their artboards as they are now) and media they use.
		/// </summary>
		public string Copy()
		{
			var copy = new ItemsCopy(_workspace.MediaManager, GroupingUtil.GetRootItems(_workspace));
			foreach (var symbol in copy.Symbols.Values)
			{
				symbol.Artboards = (ArtboardsRootData) symbol.GetSymbol().Root.Serialize(null);
			}
			return BrabedexJsonUtil.SerializeToText(new ClipboardData(copy));
		}

		/// <summary>
		/// Pastes copied items, their media and symbols (a symbol of the same name and another
		/// version is replaced or the pasted one renamed); other text becomes a text item.
		/// </summary>
		public IPasteCommand Paste(string text, ConflictingSymbolsAction action)
		{
			var copy = ReadItems(text);
			Command command;
			if (copy != null)
			{
				ImportMedia(copy.Media);
				var symbols = new SymbolsPasteProcessor(_workspace, action, copy.GetConflictingSymbols(_workspace, false), copy);
				command = new PasteCommand(_workspace, copy.Items, null, symbols);
			}
			else
			{
				command = new PasteTextCommand(_workspace, text);
			}
			_workspace.ExecuteCommand(command);
			return (IPasteCommand) command;
		}

		public IPasteCommand PasteImage(string file)
		{
			var command = new PasteImageCommand(_workspace, AddMedia(MediaResourceData.NewResource(_workspace.MediaManager, file)));
			_workspace.ExecuteCommand(command);
			return command;
		}

		private static ItemsCopy ReadItems(string text)
		{
			try
			{
				return BrabedexJsonUtil.DeserializeFromText<ClipboardData>(text)?.Data as ItemsCopy;
			}
			catch (Exception)
			{
				return null;
			}
		}

		private void ImportMedia(CopyMediaData media)
		{
			var manager = _workspace.MediaManager;
			foreach (var data in media.Resources.Where(d => manager.GetResourceById(d.ResourceFileName) == null))
			{
				var source = Path.Combine(media.MediaFolder, data.ResourceFileName);
				var path = manager.GetFullPath(data.ResourceFileName);
				if (!File.Exists(path) && File.Exists(source))
				{
					File.Copy(source, path);
				}
				if (File.Exists(path) || File.Exists(data.OriginalPath))
				{
					AddMedia(data);
				}
				else
				{
					Debug.LogWarning(string.Format(Messages.CopyPaste.MediaFileXWasNotImported, data.DisplayName));
				}
			}
		}

		/// <summary>
		/// An image, an SVG or another media resource by the file's extension.
		/// </summary>
		private MediaResource AddMedia(MediaResourceData data)
		{
			var manager = _workspace.MediaManager;
			var extension = Path.GetExtension(data.ResourceFileName).ToLowerInvariant();
			var resource = extension == BrabedexFileConstants.SVGExtension ? new SVGResource(manager, data)
				: extension == BrabedexFileConstants.PNGExtension || extension == ".jpg" || extension == ".jpeg" ? new ImageResource(manager, data)
				: new MediaResource(manager, data);
			manager.AddResource(resource);
			return resource;
		}
	}
}
