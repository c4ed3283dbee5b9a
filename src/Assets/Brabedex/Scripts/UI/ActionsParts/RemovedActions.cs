using System.Collections.Generic;

namespace Assets.Brabedex.Scripts.UI.ActionsParts
{
	/// <summary>
	/// Actions taken off their items, to be put back on undo.
	/// </summary>
	public class RemovedActions
	{
		public readonly List<ItemActionBase> Actions = new List<ItemActionBase>();

		public void AddRange(IEnumerable<ItemActionBase> actions)
		{
			Actions.AddRange(actions);
		}

		public void Remove()
		{
			Actions.ForEach(a => a.Remove());
		}

		public void Restore()
		{
			Actions.ForEach(a => a.Add());
		}
	}
}
