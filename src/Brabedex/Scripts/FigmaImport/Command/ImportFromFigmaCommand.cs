/*
 * Imports a parsed Figma file into the current symbol as one undoable command. The constructor
 * prepares everything up front: image resources keyed by node id, an optional artboard resize to
 * the most common frame size, a lone empty artboard to drop, and a parent-first list of importers
 * built by walking each frame's tree. Execute resizes, registers resources, runs the importers,
 * removes the empty artboard and, before any undo, finishes the imports and selects the new
 * artboards. Undo reverses these steps in the opposite order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Externals.Telriren.UnityUtils.Symbols;
using Assets.Brabedex.Scripts.Commands.ArtboardCommands;
using Assets.Brabedex.Scripts.Media;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Telriren.UnityUtils.Extensions;
using Brabedex.Scripts.Commands;
using Brabedex.Scripts.FigmaImport.Data.DataObjects;
using Brabedex.Scripts.Serialization.Media;
using UnityEngine;
using Artboard = Assets.Brabedex.Scripts.UI.Artboard;

namespace Brabedex.Scripts.FigmaImport.Command
{
    public class ImportFromFigmaCommand : Commands.Command
    {
        private readonly FigmaFile _file;
        private ResizeArtboardsCommand? _resizeArtboardsCommand;
        private readonly Artboard? _removedArtboard;
        /// <summary>
        /// Divides exported image sizes back to design units, as GraphicsImporter does.
        /// </summary>
        public readonly float ScaleFactor;

        public Symbol Symbol => Workspace.Current;
        public Workspace Workspace => _workspace;

        /// <summary>
        /// Keyed by node id; importers look up their image here.
        /// </summary>
        public readonly Dictionary<string, MediaResource> Resources = new();
        private readonly Dictionary<string, ArtboardImporter> _artboards = new();
        private readonly List<FigmaImporterBase> _importers = new();

        /// <summary>
        /// Mask item per parent item, filled by importers during import; setting a mask again for
        /// the same parent replaces the earlier one.
        /// </summary>
        private readonly Dictionary<ItemBase, ItemBase> _masks =
            new Dictionary<ItemBase, ItemBase>();

        public ImportFromFigmaCommand(Workspace workspace, FigmaFile file,
            Dictionary<Node, string> images, bool resizeArtboards, float scaleFactor) : base(workspace)
        {
            ScaleFactor = scaleFactor;
            _file = file;
            foreach (var pair in images)
            {
                var data = MediaResourceData.InternalResourceFromExistingFile(pair.Value, pair.Key.name);
                Resources.Add(pair.Key.id, new ImageResource(workspace.MediaManager, data));
            }

            if (resizeArtboards)
                CreateResizeArtboardsCommand();

            var defaultArtboard = workspace.Current.GetArtboard(0);
            // Only a single artboard with no children is removed for the import, and undo adds it
            // back to the root.
            if (workspace.Current.ArtboardsCount == 1 && !defaultArtboard.HasChildren)
                _removedArtboard = defaultArtboard;
            AddImporters(_file);
        }

        public ItemBase? GetMask(ItemBase parent)
        {
            return _masks.TryGetValue(parent);
        }

        public void SetMask(ItemBase mask, ItemBase parent)
        {
            _masks[parent] = mask;
        }

        private void CreateResizeArtboardsCommand()
        {
            // The artboard size becomes the frame size that occurs most often; the children offset
            // is kept and no move is applied.
            var mostFrequentSize = _file.Frames.Select(f => f.size)
                .GroupBy(s => s).MaxBy(g => g.Count())!.Value.Element;

            var symbol = Workspace.Current;
            _resizeArtboardsCommand = new ResizeArtboardsCommand(Workspace, symbol,
                new SizeAndOffset(symbol.Properties.ArtboardSize, symbol.Properties.ArtboardChildrenOffset),
                new SizeAndOffset(mostFrequentSize.Key, symbol.Properties.ArtboardChildrenOffset), Vector2.zero);
            _resizeArtboardsCommand.SetKeepSelection(false);
        }

        protected override void DoExecute()
        {
            _resizeArtboardsCommand?.Execute();
            foreach (var resource in Resources.Values)
            {
                Workspace.MediaManager.AddResource(resource);
            }

            // The list is parent-first, so each child importer runs after its parent.
            foreach (var importer in _importers)
            {
                importer.Execute();
            }

            _removedArtboard?.RemoveFromParent();

            // Post-import work and selection run only while the command has not been undone, so a
            // redo skips them.
            if (!WasUndone)
            {
                foreach (var importer in _importers)
                {
                    importer.AfterInitialImport();
                }
            }
            
            if (!WasUndone)
            {
                Workspace.Selection.SelectItems(_artboards.Select(i => i.Value.Item).ToList<ItemBase>());
            }
            
            TryFitToScreen();
        }

        protected override void DoUndo()
        {
            foreach (var importer in _importers)
            {
                importer.Undo();
            }

            foreach (var resource in Resources.Values)
            {
                Workspace.MediaManager.RemoveResource(resource);
            }

            _resizeArtboardsCommand?.Undo();

            // The empty artboard returns to the root after the resources and the resize are
            // reverted.
            if (_removedArtboard != null)
                Workspace.Current.Root.AddChild(_removedArtboard, false);
            Workspace.ScrollableContainer.FitToScreen();
        }

        private void TryFitToScreen()
        {
            // Fits when no imported artboard is visible, or when the default artboard was
            // replaced.
            if (!_artboards.Any(a => Workspace.ScrollableContainer.IsOnScreen(a.Value.Item.RectTransform)) ||
                _removedArtboard != null)
                Workspace.ScrollableContainer.FitToScreen();
        }

        private void AddImporters(FigmaFile file)
        {
            foreach (var artboard in file.Frames)
            {
                var importer = (ArtboardImporter?) AddImporters(artboard, artboard, null);
                if (importer != null)
                    _artboards.Add(importer.Node.id, importer);
            }
        }

        private FigmaImporterBase? AddImporters(Node node, Node frame, FigmaImporterBase? parent)
        {
            // A skipped node drops its whole subtree; for a frame, the null result keeps it out of
            // the artboard map.
            if (node.ShouldSkip) return null;
            var importer = CreateImporter(node, frame, parent);
            _importers.Add(importer);
            if (node.ShouldProcessChildren)
            {
                foreach (var child in node.EnumerateNotSkippedChildren())
                {
                    AddImporters(child, frame, importer);
                }
            }

            return importer;
        }

        private FigmaImporterBase CreateImporter(Node node, Node frame, FigmaImporterBase? parent)
        {
            // Order matters: artboard first, then rasterization, then node type, so a rasterized
            // rectangle gets GraphicsImporter. An unknown type throws and aborts construction.
            if (node.IsArtboard) return new ArtboardImporter(this, node);
            if (node.ShouldRasterize) return new GraphicsImporter(this, parent, node, frame);
            if (node.type == FigmaTypes.Rectangle) return new RectangleImporter(this, parent, node, frame);
            if (node.type == FigmaTypes.Group) return new GroupImporter(this, parent, node, frame);
            if (node.type == FigmaTypes.Frame) return new FrameImporter(this, parent, node, frame);
            if (node.type == FigmaTypes.Text) return new TextImporter(this, parent, node, frame);
            throw new NotImplementedException("No importer for type " + node.type);
        }

        public ArtboardImporter? GetArtboard(string id)
        {
            return _artboards.TryGetValue(id);
        }
    }
}
