// Stand-in for the UI widgets asset's TreeNode and TreeViewItem. A node added to a node's Nodes gets it as Parent;
// a change of a node (its Nodes list, IsExpanded) is passed up to the tree.
using System;

namespace UIWidgets
{
	public class TreeNode<T>
	{
		private ObservableList<TreeNode<T>> _nodes;
		private TreeNode<T> _parent;
		private bool _isExpanded;

		internal event Action OnChange;

		public TreeNode(T item, ObservableList<TreeNode<T>> nodes = null, bool isExpanded = false)
		{
			Item = item;
			_isExpanded = isExpanded;
			Nodes = nodes;
		}

		public T Item { get; }

		public TreeNode<T> Parent
		{
			get => _parent;
			private set
			{
				if (_parent != null)
					OnChange -= _parent.Changed;
				_parent = value;
				OnChange += value.Changed;
			}
		}

		public ObservableList<TreeNode<T>> Nodes
		{
			get => _nodes;
			set
			{
				if (_nodes != null)
					_nodes.OnChange -= NodesChanged;
				_nodes = value;
				if (value != null)
					value.OnChange += NodesChanged;
				NodesChanged();
			}
		}

		public bool IsExpanded
		{
			get => _isExpanded;
			set
			{
				if (_isExpanded != value)
				{
					_isExpanded = value;
					Changed();
				}
			}
		}

		private void NodesChanged()
		{
			if (_nodes != null)
			{
				foreach (var node in _nodes)
				{
					if (node.Parent != this)
						node.Parent = this;
				}
			}
			Changed();
		}

		private void Changed() => OnChange?.Invoke();
	}

	public class TreeViewItem
	{
		public TreeViewItem(string name)
		{
			Name = name;
		}

		public string Name { get; set; }
		public object Tag { get; set; }
	}
}
