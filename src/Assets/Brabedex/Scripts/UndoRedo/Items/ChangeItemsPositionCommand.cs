/*
 * Runs a list of item moves, added by derived commands through AddItem, in order on execute and in
 * reverse on undo.
 */
using System.Collections.Generic;
using Assets.Telriren.UnityUtils.Extensions;
using Assets.Brabedex.Scripts.UI;
using Brabedex.Scripts.Commands;

namespace Assets.Brabedex.Scripts.UndoRedo.Items
{
	/// <summary>
	/// Moves items to other parents; undo moves them back in reverse order.
	/// </summary>
	public class ChangeItemsPositionCommand : Command
	{
		private readonly List<ChangeItemPositionData> _data = new List<ChangeItemPositionData>();

		public ChangeItemsPositionCommand(Workspace workspace) : base(workspace)
		{
		}

		public IEnumerable<ChangeItemPositionData> Data => _data;

		protected void AddItem(ChangeItemPositionData data)
		{
			_data.Add(data);
		}

		protected override void DoExecute()
		{
			_data.ForEach(d => d.Execute());
		}

		protected override void DoUndo()
		{
			// Undoing the last move first puts each item back while the items moved after it are
			// already in their old places.
			foreach (var data in _data.ReverseForEach())
			{
				data.Undo();
			}
		}
	}
}
