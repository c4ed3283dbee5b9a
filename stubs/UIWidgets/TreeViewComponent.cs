// Stand-in for the UI widgets asset's tree rows (TreeViewComponentBase, TreeViewComponent) and TreeNodeToggle.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UIWidgets
{
	public class TreeViewComponentBase<T> : ListViewItem
	{
		public Text Text;
		public TreeNodeToggle Toggle;
		public Image Icon;

		private TreeNodeToggle _listened;

		public TreeNode<T> Node { get; protected set; }

		public virtual void SetData(TreeNode<T> node, int depth)
		{
			Node = node;
			if (Toggle != null && Toggle != _listened)
			{
				Toggle.OnClick.AddListener(ToggleNode);
				_listened = Toggle;
			}
		}

		protected virtual void ToggleNode()
		{
			if (Node != null)
				Node.IsExpanded = !Node.IsExpanded;
		}

		/// <summary>Also colours Text with the primary colour.</summary>
		protected override void Coloring(Color primary, Color background, float fadeDuration = 0)
		{
			base.Coloring(primary, background, fadeDuration);
			if (Text != null)
				Text.color = primary;
		}
	}

	/// <summary>Shows the item's Name in Text.</summary>
	public class TreeViewComponent : TreeViewComponentBase<TreeViewItem>
	{
		public override void SetData(TreeNode<TreeViewItem> node, int depth)
		{
			base.SetData(node, depth);
			if (Text != null)
				Text.text = node.Item.Name;
		}
	}

	/// <summary>A click runs OnClick (its row expands or collapses the node).</summary>
	public class TreeNodeToggle : UIBehaviour, IPointerClickHandler
	{
		public UnityEvent OnClick = new UnityEvent();

		public void OnPointerClick(PointerEventData eventData) => OnClick.Invoke();
	}
}
