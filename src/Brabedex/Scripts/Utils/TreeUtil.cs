/*
 * When ExpandTreeNodeKeys.IsAnyKey() is true, copies the view's node expanded state to every node
 * from EnumerateAll that has children, expanding or collapsing the whole subtree in one action.
 */
using Assets.Brabedex.Scripts.Constants;
using Assets.Brabedex.Scripts.Library;
using Assets.Telriren.UnityUtils.UnityExtensions;
using Assets.Telriren.UnityUtils.Extensions;
using UIWidgets;

namespace Brabedex.Scripts.Utils
{
	public static class TreeUtil
	{
		public static void TryToggleChildren<T>(TreeViewComponentBase<T> treeView)
		{
			if (ControlsConstants.ExpandTreeNodeKeys.IsAnyKey())
			{
				var newState = treeView.Node.IsExpanded;
				foreach (var item in treeView.Node.EnumerateAll())
				{
					if (!item.Nodes.IsNullOrEmpty())
					{
						item.IsExpanded = newState;
					}
				}
			}
		}
	}
}
