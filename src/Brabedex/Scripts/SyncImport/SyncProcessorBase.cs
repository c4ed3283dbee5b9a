using Assets.Brabedex.Scripts.UI;

namespace Brabedex.Scripts.SyncImport
{
	/// <summary>
	/// One step of a sync command, undone in reverse order.
	/// </summary>
	public abstract class SyncProcessorBase
	{
		protected readonly SyncCommandBase Command;

		protected SyncProcessorBase(SyncCommandBase command)
		{
			Command = command;
		}

		public abstract void Execute(Workspace workspace);

		public abstract void Undo(Workspace workspace);

		public virtual void AfterExecute(Workspace workspace, bool wasUndone)
		{
		}
	}
}
