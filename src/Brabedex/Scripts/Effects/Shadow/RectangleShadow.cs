/*
 * Draws a rectangle's drop shadow as an image placed behind the item. The image is sized to the
 * item plus a blur margin and offset by the shadow position. AddShadow instantiates the prefab
 * under the item and initializes it from the rectangle's radius, shadow offset and blur. Each
 * setter for X, Y, Blur and Anchor recomputes the position or the size immediately.
 */
using Assets.Brabedex.Scripts.Constants;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Telriren.UnityTools.UnityExtensions;
using Assets.Telriren.UnityUtils.Architecture;
using Assets.Telriren.UnityUtils.UnityExtensions;
using Telriren.Utils;
using UnityEngine;
using Transform = UnityEngine.Transform;

namespace Brabedex.Scripts.Effects.Shadow
{
    [ResourcesPath("Prefabs/Effects/Shadow", false)]
    public class RectangleShadow : ItemImage
    {
        public static readonly Vector2 ShadowOffset = new Vector2(5, 5);
        public static readonly float InitialBlur = 5f;

        public static RectangleShadow AddShadow(Item item)
        {
            var effect = ResourcesSingleton<RectangleShadow>.Instantiate(item.RectTransform);
            effect.Initialize();
            return effect;
        }


        private float _blur;
        private Vector2 _position;
        private Vector2 _anchor;

        /// <summary>
        /// Anti-aliasing spans at least the blur distance, so a larger blur softens the edges
        /// further.
        /// </summary>
        public override float AntiAliasDistance
        {
            get { return Blur.Max(base.AntiAliasDistance); }
        }

        protected Rectangle Rectangle => (Rectangle) Item;

        protected override void Awake()
        {
            base.Awake();
        }

        override protected void DoInitialize()
        {
            base.DoInitialize();
            Image.raycastTarget = false;
            RectTransform.localPosition = ShadowOffset;
            // Sibling index 0 makes the shadow render first, beneath the item's other children.
            RectTransform.SetSiblingIndex(0);
            Radius = Rectangle.Radius;
            X = Rectangle.ShadowX;
            Y = Rectangle.ShadowY;
            Blur = Rectangle.ShadowBlur;
        }

        public float X
        {
            get => _position.x;
            set
            {
                _position.x = value;
                RefreshPosition();
            }
        }

        public float Y
        {
            get => _position.y;
            set
            {
                _position.y = value;
                RefreshPosition();
            }
        }

        public float Blur
        {
            get => _blur;
            set
            {
                _blur = value;
                OnResize();
            }
        }

        public Color Color
        {
            get { return Image.color; }
            set { Image.color = value; }
        }

        /// <summary>
        /// Half the blur on each axis, capped at half the item size; blur 10 on a 6 by 40 item
        /// gives (3, 5).
        /// </summary>
        private Vector2 BlurOffset =>
            new Vector2(Blur / 2, Blur / 2).Min(Item.SizeAbs / 2);

        public Vector2 Anchor
        {
            set
            {
                _anchor = value;
                OnResize();
            }
        }

        public void RefreshPosition()
        {
            var offset = BlurOffset / 2;
            // Example: with BlurOffset (5, 5) and the anchor equal to the default, position (0, 0)
            // shifts by (-2.5, -2.5) before the axis direction applies, and blurAdjust is zero.
            var blurAdjust = BlurOffset.Multiply(WorkspaceConstants.DefaultAnchor - _anchor);
            RectTransform.SetLocalPositionXY((_position - offset).Multiply(WorkspaceConstants.AxisDirection) - blurAdjust);
        }

        public override void OnResize()
        {
            RefreshPosition();
            // The size grows by the full BlurOffset so the blurred edge fits, and base OnResize
            // then runs with the new size.
            RectTransform.SetSignedSize(Item.SizeAbs + BlurOffset);
            RectTransform.pivot = _anchor;
            base.OnResize();
        }
    }
}
