/*
 * Draws one tree row for a media resource: an editable name field, a use count and an icon.
 * SetData moves the name and use-count subscriptions from the old resource to the new one, so a
 * reused row follows only the resource it now shows. The child lookups sit behind a flag and are
 * reached from both Awake and SetData. TreeNodeExtensions gets the resource from an item's Tag and
 * walks a subtree.
 */
using System.Collections.Generic;
using Assets.Brabedex.Scripts.Media;
using Assets.Telriren.UnityTools.Util;
using Assets.Telriren.UnityUtils.UnityExtensions;
using UIWidgets;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Brabedex.Scripts.Library
{
    public class AssetsViewComponent : TreeViewComponent
    {
        private InputField _inputField;
        private Text _useCountText;
        public AssetsView Assets { get; private set; }
        /// <summary>
        /// Decides, through Initialize, whether DoInitialize runs.
        /// </summary>
        private readonly Flag _shouldInitialize = new Flag(true);

        protected override void Awake()
        {
            base.Awake();
            Initialize();
        }


        protected void Initialize()
        {
            // Awake and SetData both call this, so the child lookups are in place whichever runs
            // first.
            if (_shouldInitialize.Use())
            {
                DoInitialize();
            }
        }

        private void DoInitialize()
        {
            // Also searches inactive parents, because the AssetsView can be hidden.
            Assets = this.GetComponentInParentIncludeInactive<AssetsView>();
            _inputField = this.GetComponent<InputField>("InputField");
            // Points the base row's Text at the input field's text, so the base class's text
            // handling and coloring reach the name.
            Text = _inputField.textComponent;
            Toggle = this.GetComponent<TreeNodeToggle>("Toggle");

            _useCountText = this.GetComponent<Text>("UseCountText");

            Icon = this.GetComponent<Image>("ItemIcon");
        }

        public override void SetData(TreeNode<TreeViewItem> newNode, int depth)
        {
            Initialize();

            // Node still holds the old node here, so these lines unsubscribe from the old
            // resource. Without them, a recycled row would keep reacting to it.
            var resource = Node != null ? Node.Resource() : null;
            if (resource != null)
            {
                resource.UseCountChangeEvent -= RefreshUseCount;
                resource.NameChangeEvent -= OnNameChange;
            }

            base.SetData(newNode, depth);

            // Read again, since base.SetData has now set the new node.
            resource = Node != null ? Node.Resource() : null;
            if (resource != null)
            {
                resource.UseCountChangeEvent += RefreshUseCount;
                resource.NameChangeEvent += OnNameChange;

                // The events report only later changes, so the current name and count are written
                // here.
                _inputField.text = resource.DisplayName;
                RefreshUseCount(resource.UseCount);
            }
        }

        private void OnNameChange()
        {
            _inputField.text = Node.Resource().DisplayName;
        }

        protected override void Coloring(Color primary, Color background, float fadeDuration = 0)
        {
            base.Coloring(primary, background, fadeDuration);
            // The use count takes the same primary color as the rest of the row.
            _useCountText.color = primary;
        }

        private void RefreshUseCount(int count)
        {
            _useCountText.text = count.ToString();
        }
    }

    public static class TreeNodeExtensions
    {
        public static MediaResource Resource(this TreeNode<TreeViewItem> node)
        {
            // Tag is cast directly: a Tag of another type throws InvalidCastException, and a null
            // Tag gives null.
            return (MediaResource) node.Item.Tag;
        }

        /// <summary>
        /// Yields in pre-order, the node first and then each child's subtree. A root A with
        /// children B (which holds C) and D gives A, B, C, D.
        /// </summary>
        public static IEnumerable<TreeNode<T>> EnumerateAll<T>(this TreeNode<T> node)
        {
            yield return node;

            // Nodes can be null, and such a node yields only itself.
            if (node.Nodes != null)
            {
                foreach (var child in node.Nodes)
                {
                    foreach (var descendant in child.EnumerateAll())
                    {
                        yield return descendant;
                    }
                }
            }
        }
    }
}
