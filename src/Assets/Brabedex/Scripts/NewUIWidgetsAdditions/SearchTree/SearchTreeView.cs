/*
 * Wraps a TreeView assigned through Unity serialization and passes its root-level node list
 * straight through, so setting Nodes replaces the tree view's own list.
 */
using Assets.Telriren.UnityUtils.UI;
using UIWidgets;
using UnityEngine;

namespace Assets.Brabedex.Scripts.NewUIWidgetsAdditions.SearchTree
{
	/// <summary>
	/// A tree view and its root-level nodes.
	/// </summary>
	public class SearchTreeView : RectTransformBehaviour
	{
		[SerializeField] private TreeView _treeView;

		public TreeView TreeView => _treeView;

		public ObservableList<TreeNode<TreeViewItem>> Nodes
		{
			get { return _treeView.Nodes; }
			set { _treeView.Nodes = value; }
		}
	}
}
