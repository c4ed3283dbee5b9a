/*
 * Undoable text edit on one TextItem that also names the item after its text the first time.
 * Unless the item was already renamed, the constructor derives a name and prepares a
 * RenameItemCommand. Execute runs that command after setting the text. Undo reverts the rename
 * before restoring the old text.
 */
using Assets.Brabedex.Scripts.UndoRedo.Items;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Telriren.UnityTools.UnityExtensions;
using Brabedex.Scripts.Commands;

namespace Assets.Brabedex.Scripts.TextWorkspaceItem.Commands
{
	public class ChangeTextCommand : TextItemCommand
	{
		private const string Space = " ";
		private const char NewLine = '\n';
		private const int TextNameLength = 12;

		public string NewName { get; private set; }
		public bool IsNameChanged => _renameCommand != null;

		private readonly string _oldText;
		private readonly string _newText;
		private readonly RenameItemCommand _renameCommand;


		public ChangeTextCommand(Workspace workspace, TextItem item, string oldText, string newText) : base(workspace, item)
		{
			_oldText = oldText;
			_newText = newText;

			// NewName stays null and no rename is prepared when the item was renamed before this
			// command was built.
			if (!Item.WasRenamed)
			{
				NewName = GetNewName(item);

				if (!NewName.IsEmpty())
				{
					_renameCommand = new RenameItemCommand(workspace, item, NewName);
				}
			}
		}

		private string GetNewName(TextItem item)
		{
			// The name comes from the item's text when the command is built, trimmed and cut at
			// the first newline.
			var newName = Item.Text.Trim().SubstringUntil(NewLine);

			// A 17-character first line "Hello world again" is cut to "Hello world " and trimmed
			// again to "Hello world".
			if (newName.Length > TextNameLength)
			{
				newName = newName.Substring(0, TextNameLength).Trim();
			}

			// The candidate is passed through the parent artboard's EnsureUniqueName, and the
			// result becomes NewName.
			return item.ParentArtboard.Names.EnsureUniqueName(newName);
		}

		protected override void DoExecute()
		{
			SetText(_newText);

			if (_renameCommand != null)
			{
				_renameCommand.Execute();
				// Setting WasRenamed makes ChangeTextCommands built later for this item skip
				// renaming, and Undo clears it again.
				Item.WasRenamed = true;
			}
		}
		
		private void SetText(string value)
		{
			Item.Text = value;
			// The property name is the enum member's name, so the properties view refreshes its
			// Text entry for this item.
			Workspace.PropertiesChanger.RefreshProperty(Item, ItemProperty.Text.ToString());
		}
		
		protected override void DoUndo()
		{
			if (_renameCommand != null)
			{
				_renameCommand.Undo();
				Item.WasRenamed = false;
			}
			SetText(_oldText);
		}
	}
}
