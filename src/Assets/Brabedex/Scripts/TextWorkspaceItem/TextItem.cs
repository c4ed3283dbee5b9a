/*
 * A workspace item whose visible content is the text component of a child input field. Nearly
 * every property reads and writes straight through to that component, so Input must be cached in
 * Awake before anything else touches the item. Some setters notify listeners through
 * DispatchPropertyChange. While the field is interactable, the item holds back size and position
 * notifications. Serialization goes through TextItemData and transforms through TextItemTransform.
 * Text items never take children and never scroll.
 */
using System;
using Assets.Brabedex.Scripts.Constants;
using Assets.Brabedex.Scripts.Hierarchy;
using Assets.Brabedex.Scripts.Properties;
using Assets.Brabedex.Scripts.TextWorkspaceItem.Commands;
using Assets.Brabedex.Scripts.UI.ContextMenu;
using Assets.Brabedex.Scripts.UI.Sizing;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Brabedex.Scripts.Extensions;
using Brabedex.Scripts.Serialization;
using Brabedex.Scripts.WorkspaceParts;
using Assets.Brabedex.Scripts.Serialization.Items;
using Brabedex.Scripts.TextWorkspaceItem;
using Assets.Brabedex.Scripts.Bindings.Data;
using Externals.Telriren.UnityUtils.UnityExtensions;
using Assets.Telriren.UnityUtils.Architecture;
using Assets.Brabedex.Scripts.Serialization;
using Assets.Telriren.UnityUtils.UnityExtensions;
using Brabedex.Scripts.Serialization.Items;
using Brabedex.Scripts.TextWorkspaceItem.UI.Resizer;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Brabedex.Scripts.TextWorkspaceItem
{
    [ResourcesPath("Prefabs/WorkspaceItems/TextItem", isImporting:false)]
    public class TextItem : WorkspaceItems.Item
    {
        /// <summary>
        /// Creates the item from the prefab at the ResourcesPath above, under the given parent
        /// (none by default). It then binds the item to the workspace before returning it.
        /// </summary>
        public static TextItem Instantiate(WorkspaceBase workspace, Transform parent = null)
        {
            var item = ResourcesSingleton<TextItem>.Instantiate(parent);
            item.Workspace = workspace;
            return item;
        }
        /// <summary>
        /// Padding added to the measured text size in TextSize, two units on each axis.
        /// </summary>
        private static readonly Vector2 TextMargin = new Vector2(2, 2);

        public TextItemInputField Input { get; private set; }

        public InputFieldResizer Resizer { get; private set; }

        public override ItemType ItemType
        {
            get { return ItemType.Text; }
        }

        public override EditorType[] Editors
        {
            get { return EditorTypes; }
        }

        /// <summary>
        /// Measured size of the current text at scale factor 1, plus TextMargin. For example, text
        /// measuring (40, 16) gives (42, 18). IsSizeJust and GetAdjustedSize build on this value.
        /// </summary>
        public Vector2 TextSize
        {
            get { return Input.textComponent.GetTextSizeWithScaleFactor(Input.text, 1) + TextMargin; }
        }

        /// <summary>
        /// Unlike TextSize, this measures at the item's current FontSize and adds no margin.
        /// </summary>
        public Vector2 ExactTextSize
        {
            get { return Input.GetTextSize(FontSize); }
        }

        /// <summary>
        /// True when SizeAbs matches TextSize within 0.0001 under FuzzyEquals, that is, when the
        /// item is sized exactly to its text.
        /// </summary>
        public bool IsSizeJust
        {
            get { return TextSize.FuzzyEquals(SizeAbs, 0.0001f); }
        }

        public override Type ContextMenuType
        {
            get { return typeof(TextItemContextMenu); }
        }

        private static readonly string FontProperty = ItemProperty.Font.ToString();

        private static readonly Color DefaultColor = UnityEngine.Color.black;

        private static readonly EditorType[] EditorTypes = {EditorType.Text, EditorType.Item};

        private bool _wasRenamed;

        [ItemProperty(false, discretityType: BindingType.NoBinding)]
        public bool WasRenamed
        {
            get { return _wasRenamed; }
            set { _wasRenamed = value; }
        }

        public bool IsResizerEnabled
        {
            get { return Resizer.enabled; }
            set { Resizer.enabled = value; }
        }
        [ItemProperty]
        public override SerializableColor Color
        {
            get { return Input.textComponent.color; }
            set { Input.textComponent.color = value; }
        }

        protected override Graphic GraphicContent
        {
            get { return Input.textComponent; }
        }

        /// <summary>
        /// Reloads the font only when no font is set or the requested name differs from the current
        /// one, and loads it at the current font size. The getter yields null while no font is
        /// assigned.
        /// </summary>
        [ItemProperty(false, discretityType: BindingType.NoBinding)]
        public string Font
        {
            get { return Input.textComponent.font?.name; }
            set
            {
                if (Input.textComponent.font == null || Input.textComponent.font.name != value)
                {
                    Input.textComponent.font = FontManager.GetFont(value, Input.textComponent.fontSize);
                }
            }
        }

        /// <summary>
        /// Every set dispatches a change, even when the style is unchanged.
        /// </summary>
        [ItemProperty(false, discretityType: BindingType.Discrete)]
        public FontStyle FontStyle
        {
            get { return Input.textComponent.fontStyle; }
            set
            {
                Input.textComponent.fontStyle = value;
                DispatchPropertyChange(ItemProperty.FontStyle);
            }
        }

        [ItemProperty]
        public float LineSpacing
        {
            get { return Input.textComponent.lineSpacing; }
            set { Input.textComponent.lineSpacing = value; }
        }

        [ItemProperty(discretityType:BindingType.NoBinding)]
        public float LetterSpacing
        {
            get { return 0; }
            set { }
        }

        private const float MinSizeMult = 1f;

        public override bool IsScrollEnabled
        {
            get { return false; }
        }

        [ItemProperty(false, null, false, discretityType: BindingType.Discrete)]
        public TextAnchor Align
        {
            get { return Input.textComponent.alignment; }
            set { Input.textComponent.alignment = value; }
        }

        [ItemProperty(false, null, false, discretityType: BindingType.NoBinding)]
        public int FontSize
        {
            get { return Input.textComponent.fontSize; }
            set { Input.textComponent.fontSize = value; }
        }

        /// <summary>
        /// Unlike FontStyle, a change is dispatched only when the value actually differs.
        /// </summary>
        [ItemProperty(false, null, false, discretityType: BindingType.Discrete)]
        public bool AlignByGeometry
        {
            get { return Input.textComponent.alignByGeometry; }
            set
            {
                if (Input.textComponent.alignByGeometry != value)
                {
                    Input.textComponent.alignByGeometry = value;
                    DispatchPropertyChange(ItemProperty.AlignByGeometry);
                }
            }
        }

        /// <summary>
        /// Writes the text to both the input field and its text component so the two stay in step.
        /// It then refreshes the mask and notifies listeners.
        /// </summary>
        [ItemProperty(false, discretityType: BindingType.NoBinding)]
        public string Text
        {

            get { return Input.text; }
            set
            {
                Input.text = value;
                Input.textComponent.text = value;
                RefreshMask();
                DispatchPropertyChange(ItemProperty.Text);
            }
        }

        public override float ChildrenOffsetX { get; set; }
        public override float ChildrenOffsetY { get; set; }

        /// <summary>
        /// Text items never accept children.
        /// </summary>
        public override bool CanBeParent(ItemBase item)
        {
            return false;
        }

        /// <summary>
        /// Caches the input field and resizer from the children first, because the properties below
        /// go through Input. The font is cleared so that a later Font assignment always loads one.
        /// The content image then takes raycasts, and the text colour starts as black.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            Input = GetComponentInChildren<TextItemInputField>();
            Input.textComponent.font = null;
            Resizer = GetComponentInChildren<InputFieldResizer>();
            RaycastContent = Image;
            Color = DefaultColor;
        }

        /// <summary>
        /// While the input field is interactable, dimension changes are not passed to the base
        /// handling. They go through only when the field is not interactable or has not been found
        /// yet.
        /// </summary>
        protected override void OnRectTransformDimensionsChange()
        {
            if (Input == null || !Input.interactable)
            {
                base.OnRectTransformDimensionsChange();
            }
        }

        /// <summary>
        /// Follows the same rule as the dimension handler: position changes are dispatched only
        /// while the field is not interactable or missing.
        /// </summary>
        public override void DispatchPositionChange()
        {
            if (Input == null || !Input.interactable)
            {
                base.DispatchPositionChange();
            }
        }

        public override ItemTransform GetItemTransform()
        {
            return new TextItemTransform(this);
        }

        protected override void Start()
        {
            base.Start();
        }
        protected override void OnEnable()
        {
            base.OnEnable();
        }

        public override void OnPropertiesRestored()
        {
            base.OnPropertiesRestored();
        }

        protected override ISerializedItemData DoSerialize(ISerializationConfig config = null)
        {
            return new TextItemData(this, config);
        }

        public override void OnResize()
        {
            RefreshMask();
        }

        public void RefreshMask()
        {
        }

        /// <summary>
        /// Multiplies TextSize per axis by SignedSize.SignsNoZero(), so the result carries the
        /// item's per-axis signs. For example, with a width sign of -1, a TextSize of (42, 18)
        /// gives (-42, 18).
        /// </summary>
        public Vector2 GetAdjustedSize()
        {
            return SignedSize.SignsNoZero().Multiply(TextSize);
        }
    }

} 
