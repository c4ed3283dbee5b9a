/*
 * Holds the artboard transition that a command changes, and writes a new PropertyTransition into
 * it through ApplyTransition. Execute and undo are left to subclasses.
 */
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.UI.ActionsParts;
using Assets.Brabedex.Scripts.UI.ActionsParts.Transitions;

namespace Brabedex.Scripts.Commands.Transitions
{
	public abstract class ChangeTransitionCommandBase : Command
	{
		protected readonly ArtboardTransition Transition;

		protected ChangeTransitionCommandBase(Workspace workspace, ArtboardTransition transition) : base(workspace)
		{
			Transition = transition;
		}

		protected void ApplyTransition(PropertyTransition value)
		{
			Transition.Transition = value;
		}
	}
}
