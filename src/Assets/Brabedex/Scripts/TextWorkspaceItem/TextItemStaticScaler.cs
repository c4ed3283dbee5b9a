/*
 * A text scaler without scale handling. The base font size is simply the text component's font
 * size, RefreshSize does nothing, and the text size comes straight from the text component's own
 * measurement.
 */
using Brabedex.Scripts.TextWorkspaceItem;
using Assets.Telriren.UnityTools.Behaviour;
using UnityEngine;
using Assets.Telriren.UnityUtils.UnityExtensions;
using UnityEngine.UI;

namespace Assets.Brabedex.Scripts.TextWorkspaceItem
{
    public class TextItemStaticScaler : BehaviourBase, ITextScaler
    {
        private TextItem _item;
        public int BaseFontSize
        {
            get { return _item.Input.textComponent.fontSize; }
            set { _item.Input.textComponent.fontSize = value; }
        }

        protected override void Awake()
        {
            base.Awake();
            _item = GetComponent<TextItem>();
        }

        public void RefreshSize()
        {}

        public Vector2 GetTextSize()
        {
            return _item.Input.textComponent.GetTextSize();
        }
    }
}
