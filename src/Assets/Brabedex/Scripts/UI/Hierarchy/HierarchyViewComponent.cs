using Brabedex.Scripts.Utils;
using UIWidgets;

namespace Assets.Brabedex.Scripts.UI.Hierarchy
{
	/// <summary>
	/// A layer's row; expanding it with Alt held expands its descendants too.
	/// </summary>
	public class HierarchyViewComponent : TreeViewComponent
	{
		protected override void ToggleNode()
		{
			base.ToggleNode();
			TreeUtil.TryToggleChildren(this);
		}
	}
}
