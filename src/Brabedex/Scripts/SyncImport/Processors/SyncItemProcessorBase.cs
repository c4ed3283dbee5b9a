/*
 * A sync step bound to one workspace item; child steps take it as their parent.
 */
using Assets.Brabedex.Scripts.WorkspaceItems;

namespace Brabedex.Scripts.SyncImport.Processors
{
	public abstract class SyncItemProcessorBase : SyncProcessorBase
	{
		protected SyncItemProcessorBase(SyncCommandBase command) : base(command)
		{
		}

		public abstract ItemBase Item { get; }
	}
}
