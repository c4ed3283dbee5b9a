/*
 * Shows the workspace's media resources as a tree and turns input into selection, delete and
 * update commands. In Awake it finds the parent Root and subscribes to the media manager's add,
 * remove and clear events, so resource nodes enter and leave the tree as those events fire. Start
 * gives the tree an empty node list and hides the view. Each frame, Update sets multi-select from
 * held keys, sends a delete command on a delete key, and clears the selection on an outside click
 * or cancel.
 */
using System.Collections.Generic;
using System.Linq;
using Brabedex.Scripts.Commands.Assets;
using Assets.Brabedex.Scripts.Constants;
using Assets.Brabedex.Scripts.Media;
using Assets.Brabedex.Scripts.NewUIWidgetsAdditions.SearchTree;
using Assets.Brabedex.Scripts.UI;
using Assets.Telriren.UnityUtils.UI;
using Assets.Telriren.UnityUtils.Extensions;
using Assets.Telriren.UnityUtils.UnityExtensions;
using Assets.Telriren.UnityUtils.UnityConstants;
using UIWidgets;
using UnityEngine;
using Assets.Externals.Telriren.UnityUtils.Extensions;

namespace Assets.Brabedex.Scripts.Library
{
    public class AssetsView : RectTransformBehaviour
    {
        /// <summary>
        /// Forwards to the Root found in Awake, so it can't be used before Awake has run.
        /// </summary>
        public Workspace Workspace { get { return _root.Workspace; } }
        public List<TreeNode<TreeViewItem>> SelectedNodes { get { return _tree.TreeView.SelectedNodes; } }

        private Root _root;
        private SearchTreeView _tree;

        protected override void Awake()
        {
            base.Awake();
            _root = GetComponentInParent<Root>();

            // The tree is kept in step by these three events and is never rebuilt as a whole.
            _root.Workspace.MediaManager.AddResourceEvent += OnResourceAdded;
            _root.Workspace.MediaManager.RemoveResourceEvent += OnResourceRemoved;
            _root.Workspace.MediaManager.ClearEvent += OnClear;

            _tree = this.GetComponent<SearchTreeView>("SearchTree");
        }

        protected override void Start()
        {
            base.Start();
            // Start replaces the node list with an empty one, and OnResourceAdded then fills it.
            _tree.Nodes = new ObservableList<TreeNode<TreeViewItem>>(true);
            // This is only the starting value, because RefreshMultipleSelection overwrites it
            // every frame.
            _tree.TreeView.Multiple = false;
            // Start hides the view, even if another component set it visible during Awake.
            IsVisible = false;           
        }

        public bool IsSelected(TreeNode<TreeViewItem> node)
        {
            return _tree.TreeView.SelectedNodes.Contains(node);
        }

        protected void Update()
        {
            // Runs before the key checks, so multi-select holds only on frames where a modifier
            // key is down.
            RefreshMultipleSelection();

            if (ControlsConstants.DeleteKeys.IsAnyKeyDown())
            {
                TryDeleteAssets();
            }

            if (!_tree.TreeView.SelectedItems.IsEmpty())
            {
                var mouseInside = RectTransform.ContainsCurrentMousePoint();
                // && binds tighter than ||, so the selection clears on a main-button press outside
                // the rect, or on cancel anywhere.
                if (ControlsConstants.MainButton.IsDown() && !mouseInside || ControlsConstants.CancelKey.IsDown())
                {
                    Deselect();
                }
            }
        }

        public void UpdateSelectedAssets()
        {
            // Keeps only resources whose original file changed, and still runs the command if none
            // did.
            var list = _tree.TreeView.SelectedNodes.Select(n => n.Resource()).Where(r => r.IsOriginalFileChanged).ToList();
            var cmd = new UpdateAssetsCommand(Workspace, list);
            Workspace.ExecuteCommand(cmd);
        }

        private void TryDeleteAssets()
        {
            // With nothing selected, no command is built or executed.
            if (!_tree.TreeView.SelectedNodes.IsEmpty())
            {
                var list = _tree.TreeView.SelectedNodes.Select(n => n.Resource()).ToList();
                var cmd = new DeleteAssetsCommand(_root.Workspace, list);
                _root.Workspace.ExecuteCommand(cmd);
            }
        }

        public void DeleteSelectedAssets()
        {
            TryDeleteAssets();
        }

        private void RefreshMultipleSelection()
        {
            _tree.TreeView.Multiple = ControlsConstants.HierarchyEnableMultiselectKeys.IsAnyKey();
        }

        private void Deselect()
        {
            // Clears the selection by assigning a new empty list.
            _tree.TreeView.SelectedNodes = new List<TreeNode<TreeViewItem>>();
        }

        private void OnClear()
        {
            _tree.Nodes.Clear();
        }

        private void OnResourceRemoved(MediaResource resource)
        {
            // Goes through the node's parent collection, so the node must have a parent when the
            // event fires.
            resource.Node.Parent.Nodes.Remove(resource.Node);
        }

        private void OnResourceAdded(MediaResource resource)
        {
            // New resources go in at the top level of the tree.
            _tree.Nodes.Add(resource.Node);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // The view comes back with nothing selected.
            Deselect();
        }

        public void SelectNode(TreeNode<TreeViewItem> assetsItemNode)
        {
            // Replaces the whole selection with this one node.
            _tree.TreeView.SelectedNodes = assetsItemNode.ToOneItemList();
        }
    }
}
