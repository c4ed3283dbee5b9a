/*
 * Adds a text item to the workspace by reusing the rectangle-adding command. Only the created item
 * differs: it is a text item made from its prefab and given the default font. Execute and undo run
 * the base behaviour unchanged.
 */
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Brabedex.Scripts.TextWorkspaceItem;
using UnityEngine;
using Assets.Brabedex.Scripts.Commands.RectangleCommands;
using Assets.Brabedex.Scripts.Constants;
using AddItemCommand = Assets.Brabedex.Scripts.Commands.RectangleCommands.AddItemCommand;

namespace Assets.Brabedex.Scripts.TextWorkspaceItem.Commands
{
    public class AddTextItemCommand : AddRectangleCommand
    {
        public AddTextItemCommand(Workspace workspace, Artboard artboard, Vector2? position)
            : base(workspace, artboard, position)
        {
        }

        public AddTextItemCommand(Workspace workspace, ItemBase parent, ItemBase addAfter, Vector2 position) 
            : base(workspace, parent, addAfter, position)
        {}

        protected TextItem TextItem
        {
            get
            {
                return (TextItem) Item;
            }
        }

        /// <summary>
        /// The base command calls this to create the item, which is made with no parent transform.
        /// If Awake has already cleared the font, the null check in the Font setter makes it load
        /// the default font.
        /// </summary>
        protected override WorkspaceItems.Item Instantiate()
        {
            var item = TextItem.Instantiate(Workspace, null);
            item.Font = WorkspaceConstants.DefaultFont;
            return item;
        }

        protected override void DoExecute()
        {
            base.DoExecute();
        }

        protected override void DoUndo()
        {
            base.DoUndo();
        }
    }
}
