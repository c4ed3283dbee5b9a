/*
 * Undoable change of an artboard transition. The caller passes both the old and the new
 * PropertyTransition; execute applies the new one and undo the old, through the base class's
 * ApplyTransition.
 */
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.UI.ActionsParts;
using Assets.Brabedex.Scripts.UI.ActionsParts.Transitions;
using Brabedex.Scripts.Commands.Transitions;

namespace Assets.Brabedex.Scripts.UndoRedo.Transitions
{
	public class ChangeTransitionCommand : ChangeTransitionCommandBase
	{
		private readonly PropertyTransition _oldValue;
		/// <summary>
		/// Public, unlike the old value, so other code can read what this command applies.
		/// </summary>
		public readonly PropertyTransition NewValue;

		public ChangeTransitionCommand(Workspace workspace, ArtboardTransition transition,
										PropertyTransition oldValue, PropertyTransition newValue)
		: base(workspace, transition)
		{
			_oldValue = oldValue;
			NewValue = newValue;
		}

		protected override void DoExecute()
		{
			ApplyTransition(NewValue);
		}

		protected override void DoUndo()
		{
			ApplyTransition(_oldValue);
		}
	}
}
