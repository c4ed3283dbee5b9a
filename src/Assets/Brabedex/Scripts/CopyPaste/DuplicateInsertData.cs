using System.Collections.Generic;
using System.Linq;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;

namespace Assets.Brabedex.Scripts.CopyPaste
{
	/// <summary>
	/// Duplicates go just above the topmost of the duplicated items of their parent.
	/// </summary>
	public class DuplicateInsertData
	{
		private readonly List<ItemBase> _roots;

		public DuplicateInsertData(Workspace workspace, List<ItemBase> roots)
		{
			_roots = roots;
		}

		public InsertPosition GetInsertPosition(ItemBase parent)
		{
			return InsertPosition.GetCurrent(_roots.Where(r => r.Parent == parent).OrderBy(r => r.Index).Last());
		}
	}
}
