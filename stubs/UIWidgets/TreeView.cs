// Stand-in for the UI widgets asset's TreeView: a row per node (expanded nodes show their children).
// Layout: `+ UIWidgets.TreeView DefaultItem=@<path to the row template> Container=@<path under which rows are made>`.
// The template carries a TreeViewComponent (or a subclass) and a raycast-target Image (a click selects); its Toggle,
// if any, is a TreeNodeToggle with an Image (a click expands or collapses). Rows as in ListViewCustom.cs.
using System.Collections;
using System.Collections.Generic;

namespace UIWidgets
{
	public class TreeView : ListViewBase
	{
		public TreeViewComponent DefaultItem;

		private TreeNode<TreeViewItem> _root;
		private readonly List<TreeNode<TreeViewItem>> _visible = new List<TreeNode<TreeViewItem>>();
		private readonly List<int> _depths = new List<int>();

		/// <summary>The root-level nodes: children of a hidden root node. Rows follow their changes.</summary>
		public ObservableList<TreeNode<TreeViewItem>> Nodes
		{
			get => Root.Nodes;
			set => Root.Nodes = value ?? new ObservableList<TreeNode<TreeViewItem>>();
		}

		/// <summary>Assigning replaces the selection (visible nodes only).</summary>
		public List<TreeNode<TreeViewItem>> SelectedNodes
		{
			get => Selected<TreeNode<TreeViewItem>>();
			set => Select(value);
		}

		public List<TreeViewItem> SelectedItems => SelectedNodes.ConvertAll(n => n.Item);

		protected override IList Items => _visible;

		private TreeNode<TreeViewItem> Root
		{
			get
			{
				if (_root == null)
				{
					_root = new TreeNode<TreeViewItem>(null, new ObservableList<TreeNode<TreeViewItem>>(), true);
					_root.OnChange += Refresh;
				}
				return _root;
			}
		}

		private void Refresh()
		{
			_visible.Clear();
			_depths.Clear();
			Collect(Root.Nodes, 0);
			ShowRows(DefaultItem, (row, i) => ((TreeViewComponent)row).SetData(_visible[i], _depths[i]));
		}

		private void Collect(ObservableList<TreeNode<TreeViewItem>> nodes, int depth)
		{
			if (nodes == null)
				return;
			foreach (var node in nodes)
			{
				_visible.Add(node);
				_depths.Add(depth);
				if (node.IsExpanded)
					Collect(node.Nodes, depth + 1);
			}
		}
	}
}
