/*
 * Rebuilds the tree view of the current symbol's items from its root after each command and each
 * change of current symbol, reusing one node per item.
 */
using System.Collections.Generic;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Telriren.UnityUtils.UI;
using UIWidgets;
using UnityEngine;

namespace Assets.Brabedex.Scripts.UI.Hierarchy
{
	/// <summary>
	/// The layers of the current symbol: its artboards and their items as a tree, rebuilt after each command.
	/// </summary>
	public class HierarchyView : RectTransformBehaviour
	{
		[SerializeField] private TreeView _tree;

		/// <summary>
		/// Nodes are cached by item, so an item keeps the same node across rebuilds and only its
		/// name and children are refreshed.
		/// </summary>
		private readonly Dictionary<ItemBase, TreeNode<TreeViewItem>> _nodes = new Dictionary<ItemBase, TreeNode<TreeViewItem>>();
		private Workspace _workspace;

		protected override void Start()
		{
			base.Start();
			_workspace = GetComponentInParent<Root>().Workspace;
			_workspace.CommandsChangeEvent += _ => Refresh();
			_workspace.CurrentChangeEvent += Refresh;
			Refresh();
		}

		private void Refresh()
		{
			_tree.Nodes = GetNodes(_workspace.Current.Root);
		}

		private ObservableList<TreeNode<TreeViewItem>> GetNodes(ItemBase parent)
		{
			var nodes = new ObservableList<TreeNode<TreeViewItem>>();
			foreach (var item in parent.Children)
			{
				if (!_nodes.TryGetValue(item, out var node))
				{
					_nodes[item] = node = new TreeNode<TreeViewItem>(new TreeViewItem(null) {Tag = item});
				}
				node.Item.Name = item.ItemName;
				// Recurses into the item's children; a leaf gets null instead of an empty list.
				node.Nodes = item.HasChildren ? GetNodes(item) : null;
				nodes.Add(node);
			}
			return nodes;
		}
	}
}
