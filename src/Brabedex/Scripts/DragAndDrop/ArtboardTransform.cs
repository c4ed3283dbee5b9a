/*
 * Captures an artboard's X, Y, width and height through the shared property holder, and saves
 * their current values at construction.
 */
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;

namespace Brabedex.Scripts.DragAndDrop
{
    public class ArtboardTransform : ItemPropertiesHolderBase
    {
        public ArtboardTransform(Artboard item) : base(item)
        {
            AddProperties(ItemProperty.X, ItemProperty.Y, ItemProperty.Width, ItemProperty.Height);
            SaveOldValues();
        }
    }
}
