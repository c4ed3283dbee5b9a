/*
 * Undoable command that adds an item action to its source, removes the actions reported as
 * conflicting, and forces the transitions panel on. The conflicts and the panel state are captured
 * in the constructor, before anything changes, so undo can put back exactly that state. Disposal
 * destroys the action.
 */
using System.Collections.Generic;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.UI.ActionsParts;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Telriren.UnityUtils.Threading;
using Brabedex.Scripts.Commands;

namespace Assets.Brabedex.Scripts.UndoRedo.Actions
{
	public class AddActionCommand : Command
	{
		public readonly ItemActionBase ItemAction;
		private readonly List<ItemActionBase> _conflicts;
		private readonly bool _wasTransitionsOpen;
		protected override bool KeepSelection { get { return false; } }

		public AddActionCommand(Workspace workspace, ItemActionBase itemAction) : base(workspace)
		{
			ItemAction = itemAction;
			// Computed once against the source's current actions; a redo reuses this same list.
			_conflicts = itemAction.Source.Actions.GetConflicts(itemAction);
			_wasTransitionsOpen = workspace.TopPanel.IsTransitionsOn;
		}

		protected override void DoExecute()
		{
			Workspace.TopPanel.IsTransitionsOn = true;
			ItemAction.Add();
			foreach (var conflict in _conflicts)
			{
				conflict.Remove();
			}
		}

		protected override void DoUndo()
		{
			// The new action is removed before the conflicts are re-added, so the source never
			// holds both at once.
			ItemAction.Remove();
			foreach (var conflict in _conflicts)
			{
				conflict.Add();
			}
			// The transition is deselected before the panel returns to its earlier state, which
			// may be off.
			Workspace.Selection.DeselectTransition();
			Workspace.TopPanel.IsTransitionsOn = _wasTransitionsOpen;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			// CommandsManager disposes commands only when they are dropped from the redo stack, so
			// the action is destroyed once it can no longer be redone. Destroy is scheduled
			// through MainThread.Execute.
			MainThread.Execute(ItemAction.Destroy);
		}
	}
}
