using System.Collections.Generic;
using System.Linq;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Telriren2D.Util.Resources;

namespace Brabedex.Scripts.Commands
{
	/// <summary>
	/// An undoable change of the document. Execute runs it (again after Undo: a redo). With
	/// KeepSelection, undo selects again the items selected when the command first ran.
	/// </summary>
	public abstract class Command : DisposableBase
	{
		protected readonly Workspace _workspace;
		private bool _keepSelection = true;
		private List<ItemBase> _selection;

		protected Command(Workspace workspace)
		{
			_workspace = workspace;
		}

		public Workspace Workspace => _workspace;

		/// <summary>
		/// True once Undo ran: the next Execute is a redo.
		/// </summary>
		protected bool WasUndone { get; private set; }

		protected virtual bool KeepSelection => _keepSelection;

		public void SetKeepSelection(bool keepSelection)
		{
			_keepSelection = keepSelection;
		}

		public void Execute()
		{
			if (KeepSelection && _selection == null)
			{
				_selection = _workspace.Selection.Items.ToList();
			}
			DoExecute();
		}

		public void Undo()
		{
			DoUndo();
			WasUndone = true;
			if (KeepSelection && _selection != null)
			{
				_workspace.Selection.SelectItems(_selection.Where(i => i.IsAlive).ToList());
			}
		}

		protected abstract void DoExecute();

		protected abstract void DoUndo();
	}
}
