/*
 * Resizes the current page's artboards as one undoable step of a sync by wrapping a
 * ResizeArtboardsCommand that is built up front. The constructor finds the most common size among
 * the root's sized children and pairs it with the page's children offset. The command receives
 * that pair together with the page's current artboard size and offset. Execute and Undo just
 * delegate to the wrapped command.
 */
using System.Linq;
using Assets.Brabedex.Scripts.Commands.ArtboardCommands;
using Assets.Brabedex.Scripts.UI;
using Assets.Telriren.UnityUtils.Extensions;
using Brabedex.Scripts.SyncImport;
using Brabedex.Scripts.SyncImport.Data;
using UnityEngine;

namespace Brabedex.Scripts.SketchImport.ItemProcessors
{
    public class SyncResizeArtboardsProcessor : SyncProcessorBase
    {
        readonly ResizeArtboardsCommand _resizeCommand;

        public SyncResizeArtboardsProcessor(SyncCommandBase command, Workspace workspace, ISyncNode root)
            : base(command)
        {
            // Children without a size are ignored. Equal sizes are grouped and the largest group
            // wins, so sizes (100,200), (100,200) and (300,400) give (100,200), with a count of 2.
            var previousArtboardsSize = root.Children.Where(l => l.Size != null).Select(l => l.Size.Value)
                .Select(s => s)
                .GroupBy(g => g)
                .MaxBy(g => g.Count());

            // Both pairs use the same ArtboardChildrenOffset, so only the artboard size differs
            // between them.
            var previousSizeAndOffset = new SizeAndOffset(previousArtboardsSize.Value.Element.Key, workspace.Current.Properties.ArtboardChildrenOffset);

            var currentSizeAndOffset = new SizeAndOffset(workspace.Current.Properties.ArtboardSize, workspace.Current.Properties.ArtboardChildrenOffset);

            // The command is built once here, so Execute and Undo act on the sizes captured at
            // construction.
            _resizeCommand = new ResizeArtboardsCommand(workspace, workspace.Current, currentSizeAndOffset, previousSizeAndOffset, Vector2.zero);
            _resizeCommand.SetKeepSelection(false);
        }

        public override void Execute(Workspace workspace)
        {
            _resizeCommand.Execute();
        }

        public override void Undo(Workspace workspace)
        {
            _resizeCommand.Undo();
        }
    }
}
