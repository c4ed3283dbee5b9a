/*
 * Keeps text sharp as the item's pixel scale changes. Every frame, the rendered font size is set
 * to the base size times a power of 1.2 chosen from PixelSize. The ScaleObject child is then
 * scaled by base size over rendered size, so the text keeps its visual size. RefreshSize stretches
 * the input field and text rects to fill the item at that scale. GetTextSize measures text at the
 * base size and returns it in canvas units.
 */
using Assets.Brabedex.Scripts.WorkspaceItems;
using Externals.Telriren.UnityUtils.UnityExtensions;
using Brabedex.Scripts.TextWorkspaceItem;
using Telriren.Utils;
using UnityEngine;
using UnityEngine.UI;
using Assets.Telriren.UnityUtils.UnityExtensions;

namespace Assets.Brabedex.Scripts.TextWorkspaceItem
{
    public class TextItemAutosizeScaler : RectTransformScale, ITextScaler 
    {
        /// <summary>
        /// Extra room per unit of base font size, added in GetTextSize. At base 14 this comes to
        /// (4.2, 2.8).
        /// </summary>
        private static readonly Vector2 AdditionalSizeMult = new Vector2(.3f, .2f);

        private const float ScaleStep = 1.2f;

        private TextItem _item;

        public int _baseFontSize = 14;

        /// <summary>
        /// Starts at 1, so the first update to any other size applies it.
        /// </summary>
        private int _fontSize = 1;

        private RectTransform _scaleObject;

        /// <summary>
        /// For example, base 14 and a new size of 20 give a scale of 0.7. The setter does nothing
        /// when the size is unchanged, so the per-frame update acts only on a change.
        /// </summary>
        private int FontSize
        {
            set
            {
                if (_fontSize != value)
                {
                    _fontSize = value;
                    var scale = (float) BaseFontSize/value;
                    _text.fontSize = value;
                    _scaleObject.localScale = new Vector3(scale, scale, 1);
                    RefreshSize();
                }
            }
        }

        //Из-за порций несовпадения вследствие особенностей реализации, требуется более страшный и сложный способ измерения размера текста
        public Vector2 GetTextSize()
        {
            RefreshCanvas();
            var sizeMult = AdditionalSizeMult*BaseFontSize;
            var size = _item.Input.GetTextSize(BaseFontSize) + sizeMult;
            if (_canvasScaler != null)
            {
                size /= _canvasScaler.scaleFactor;
            }
            return size.Ceiling();
        }

        public int BaseFontSize
        {
            get { return _baseFontSize; }
            set
            {
                if (_baseFontSize != value)
                {
                    _baseFontSize = value;
                    // The real font size is recomputed before the text component learns the new
                    // base; it is forgotten first, so the scale follows the new base even when the
                    // rounded size stays.
                    _fontSize = 0;
                    UpdateRealFontSize();
                    _text.BaseFontSize = value;
                }
            }
        }

        /// <summary>
        /// Divides the item size by the ScaleObject scale so the field still covers the item after
        /// scaling. For example, a size of 100 at scale 0.7 gives about 142.9.
        /// </summary>
        public void RefreshSize()
        {
            var selfSize = _item.SizeAbs/_scaleObject.localScale.x;
            ((RectTransform) _item.Input.transform).SetSizeWithCurrentAnchors(selfSize);
            _item.Input.textComponent.rectTransform.SetSizeWithCurrentAnchors(selfSize);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            RefreshSize();
        }

        protected override void Awake()
        {
            base.Awake();
            _item = GetComponent<TextItem>();
            _text = (ScalableText) _item.Input.textComponent;
            // Transform.Find with a plain name searches direct children, so the item needs a child
            // named ScaleObject right under it.
            _scaleObject = (RectTransform) _item.RectTransform.Find("ScaleObject");
            _text.BaseFontSize = BaseFontSize;
            RefreshCanvas();
        }

        /// <summary>
        /// Looks up the CanvasScaler lazily and keeps retrying on later calls until one is found
        /// above the item.
        /// </summary>
        private void RefreshCanvas()
        {
            if (_canvasScaler == null)
            {
                _canvasScaler = GetComponentInParent<CanvasScaler>();
            }
        }

        private ScalableText _text;

        private CanvasScaler _canvasScaler;

        public void Update()
        {
            UpdateRealFontSize();
        }

        /// <summary>
        /// For example, with PixelSize 1.5: the log base 1.2 is about 2.22, which rounds to 2 and
        /// gives 1.44. Then 1.44 × 14 = 20.16, which rounds to font size 20.
        /// </summary>
        private void UpdateRealFontSize()
        {
            var log = Mathf.Log(PixelSize, ScaleStep).Round();
            float pixelSize = Mathf.Pow(ScaleStep, log);
            FontSize = (int)(pixelSize * BaseFontSize).Round();
        }
    }
}
