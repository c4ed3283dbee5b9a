/*
 * Shows a media resource, bitmap or SVG, scaled to fit inside this container. ShowResource first
 * hides both child images, then sets Sprite or SvgAsset by resource type; each setter hands the
 * content size to ScaleAndShow, which sizes, positions and activates that child.
 */
using Assets.Brabedex.Scripts.Media;
using Assets.Brabedex.Scripts.Serialization;
using Assets.Brabedex.Scripts.UI;
using Assets.Telriren.UnityTools.UnityExtensions;
using Assets.Telriren.UnityUtils.UI;
using Assets.Telriren.UnityUtils.UnityExtensions;
using SVGImporter;
using UnityEngine;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;

namespace Brabedex.Scripts.Properties.Media
{
    public class ProportionalImageContainer : RectTransformBehaviour
    {
        private Image _image;
        private SVGImage _svgImage;

        protected override void Awake()
        {
            base.Awake();
            _image = this.GetComponentInChildren<Image>("Image", true);
            _svgImage = GetComponentInChildren<SVGImage>();
        }

        public void HideImage()
        {
            // Clearing both contents and deactivating both children means only the image set
            // afterwards is visible.
            SvgAsset = null;
            Sprite = null;
            _image.gameObject.SetActive(false);
            _svgImage.gameObject.SetActive(false);
        }

        public SerializableColor ImageColor
        {
            set
            {
                _image.color = value;
                _svgImage.color = value;
            }
        }

        public SVGAsset SvgAsset
        {
            set
            {
                _svgImage.vectorGraphics = value;

                // A null asset skips sizing and activation.
                if (value != null)
                {
                    ScaleAndShow(_svgImage.rectTransform, value.bounds.size);
                }
            }
        }

        public Sprite Sprite
        {
            get
            {
                return _image.sprite;
            }

            set
            {
                _image.sprite = value;

                if (Sprite != null)
                {
                    // Size comes from the sprite's whole texture.
                    var contentImageSize = Sprite.texture.Size();
                    ScaleAndShow(_image.rectTransform, contentImageSize);
                }
            }
        }

        private void ScaleAndShow(RectTransform rectTransform, Vector2 imageSize)
        {
            // Scale is the smaller of the per-axis container/image ratios, keeping aspect ratio: a
            // 200x100 container and 400x100 image give ratios 0.5 and 1, so scale 0.5 and a 200x50
            // image.
            var scale = RectTransform.rect.size.Divide(imageSize).MinXY();

            rectTransform.SetSize(imageSize * scale, CoordinateSystem.IgnoreAnchorsAndPivot);

            rectTransform.localPosition = Vector3.zero;

            rectTransform.gameObject.SetActive(true);

            // Half the leftover space offsets the child from the zeroed position set above, (0,
            // 25) in that example.
            rectTransform.SetLocalPositionXY((this.RectTransform.rect.size - rectTransform.rect.size) / 2);
        }

        public void ShowResource(Workspace workspace, string file)
        {
            // The file string is used as the MediaManager resource id.
            var resource = workspace.MediaManager.GetResourceById(file);
            ShowResource(resource);
        }

        public void ShowResource(MediaResource resource)
        {
            HideImage();

            // Resources of any other type leave both children hidden.
            var imageResource = resource as ImageResource;
            if (imageResource != null)
            {
                Sprite = imageResource.GetSprite();
            }
            else
            {
                var svgResource = resource as SVGResource;
                if (svgResource != null)
                {
                    SvgAsset = svgResource.GetAsset();
                }
            }
        }
    }
}
