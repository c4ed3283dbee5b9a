/*
 * Sizes an InputField's text object to fit its text. Awake makes sure the text object has a
 * LayoutElement and a ContentSizeFitter set to preferred width. Once at Awake and then on every
 * value change, it sets the element's preferred width to the field's text width.
 */
using Assets.Telriren.UnityTools.UnityExtensions;
using Assets.Telriren.UnityUtils.UI;
using Externals.Telriren.UnityUtils.UnityExtensions;
using UnityEngine;
using UnityEngine.UI;

namespace Externals.Telriren.UnityUtils.UI.TextInput
{
    [RequireComponent(typeof(InputField))]
    public class TextInputFitter : RectTransformBehaviour
    {
        private InputField _inputField;
        private LayoutElement _textLayout;
        private ContentSizeFitter _textFitter;

        protected override void Awake()
        {
            base.Awake();

            _inputField = GetComponent<InputField>();
            _inputField.onValueChanged.AddListener(OnTextChanged);

            _textLayout = _inputField.textComponent.gameObject.ForceComponent<LayoutElement>();
            _textLayout.ignoreLayout = false;

            _textFitter = _inputField.textComponent.gameObject.ForceComponent<ContentSizeFitter>();
            _textFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;

            // Applies the width for the text already present, since no change event has fired yet.
            AdjustTextSize();
        }

        private void OnTextChanged(string text) => AdjustTextSize();

        private void AdjustTextSize()
        {
            _textLayout.preferredWidth = _inputField.GetTextWidth();
        }
    }
}
