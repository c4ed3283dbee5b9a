/*
 * Turns a parsed Sketch layer tree into workspace items during a sync import, on top of
 * SyncCommandBase. ApplyItemProperties picks a path by item kind. Text items get the shared
 * transform plus font, style, text and colour. Artboards only take a position. Every other item
 * gets the shared transform from SketchUtil. The mask queries read flags straight off the layer,
 * and SetMask colours the mask item and records an error when the layer has no fill. Every
 * ISyncNode passed in is cast to SketchLayer, so the command only accepts SketchLayer nodes.
 */
using Assets.Brabedex.Scripts.Constants;
using Assets.Brabedex.Scripts.Serialization;
using Assets.Brabedex.Scripts.TextWorkspaceItem;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Telriren.UnityUtils.Extensions;
using Assets.Telriren.UnityUtils.UnityUtils;
using Assets.Telriren.UnityUtils.UnityExtensions;
using Brabedex.Scripts.SyncImport;
using Brabedex.Scripts.SyncImport.Data;
using Telriren.Utils;
using UnityEngine;
using Utils;
using Brabedex.Scripts.SyncImport.Processors;

namespace Brabedex.Scripts.SketchImport
{
    public class ImportFromSketchCommand : SyncCommandBase
    {
        /// <summary>
        /// A text weight at or above this threshold counts as bold, so a weight of 8 or 9 gives
        /// bold and 7 does not.
        /// </summary>
        const int BoldWeight = 8;

        public ImportFromSketchCommand(Workspace workspace, SketchLayer root, bool resizeArtboards, string importPath, float scaleFactor) 
            : base(workspace, root, resizeArtboards, importPath, scaleFactor)
        {
        }

        public override string ImportFolder => SketchConstants.SketchImportFolder;

        /// <summary>
        /// TextItem is tested before Artboard, and anything that is neither is cast to Item, so
        /// every non-text, non-artboard item handed in must derive from Item.
        /// </summary>
        public override void ApplyItemProperties(ItemBase item, ISyncNode layer, ISyncNode parentLayer)
        {
            var sketchLayer = (SketchLayer) layer;

            if (item is TextItem)
            {
                ApplyTextTransform((TextItem) item, sketchLayer);
            }
            else if (!(item is Artboard))
            {
                SketchUtil.ApplyItemTransform((Item) item, sketchLayer);
            }
            else
            {
                ((Artboard)item).ArtboardPosition = sketchLayer.UnityOrigin;
            }
        }

        protected override bool IsMask(ISyncNode layer, ISyncNode parentLayer)
        {
            return ((SketchLayer) layer).IsMask;
        }

        protected override bool IsMasked(ISyncNode layer, ISyncNode parentLayer)
        {
            return ((SketchLayer) layer).IsMasked;
        }

        protected override void SetMask(ItemBase parent, ItemBase mask, ISyncNode layer)
        {
            base.SetMask(parent, mask, layer);
            var sketchLayer = (SketchLayer)layer;
            // A layer with an enabled fill makes the mask white; otherwise the mask takes the
            // group colour.
            mask.Color = sketchLayer.HasEnabledFill ? Color.white : WorkspaceConstants.GroupColor;

            // A fill-less mask is still applied; the problem is only recorded as an error on the
            // command.
            if (sketchLayer.NoFill)
                AddError(SyncError.MaskWithNoHasEnabledFill);
        }

        protected void ApplyTextTransform(TextItem item, SketchLayer layer)
        {
            SketchUtil.ApplyItemTransform(item, layer);

            // The offset applies only when the influence rect is no taller than the frame. With
            // FontSize 20 and LineSpacing 1.5, y = -0.3·20 - 0.5·(30 - 20) = -11, so the offset is
            // (-2, -11). It is rotated by the item's rotation so that it moves along the item's
            // own axes.
            if (layer.InfluenceRect.Height <= layer.Frame.Height)
            {
                var positionCorrector = new Vector2(-2f, -0.3f * layer.TextData.FontSize - 0.5f * (layer.TextData.LineSpacing * layer.TextData.FontSize - layer.TextData.FontSize));
                item.LocalPosition += positionCorrector.Rotate(item.Rotation.DegreesToRadians());
            }

            item.Align = layer.TextData.Align.TextAnchor();
            item.Font = layer.TextData.Font;
            // The layer's float size is rounded to a whole number because the item takes an int.
            item.FontSize = (int) layer.TextData.FontSize.Round();

            // Any italic angle outside a tolerance of 0.0001 around zero counts as italic.
            var isItalic = !layer.TextData.ItalicAngle.FuzzyEqualsZero(0.0001f);
            var isBold = layer.TextData.Weight >= BoldWeight;

            item.FontStyle = FontUtil.GetFontStyle(isBold, isItalic);
            item.LineSpacing = layer.TextData.LineSpacing;

            item.Text = layer.TextData.Text;

            // Color is a nullable value here, so a text layer must carry a colour or reading Value
            // throws.
            item.Color = layer.Color.Value;
        }
    }
}
