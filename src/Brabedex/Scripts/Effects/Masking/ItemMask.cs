/*
 * Keeps a mask component on an item's mask image in step with the item's mask settings, world
 * rotation and scale signs. RefreshMask is the single entry point: while disabled it destroys the
 * mask, and otherwise it chooses a mask type, replaces the component only when that type changes,
 * then updates colours. Update polls rotation and scale each frame, and the property setters
 * refresh only on change. OnEnable refreshes at most once per frame, and LateUpdate refreshes
 * again after an enable.
 */
using System;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Telriren.UnityTools.Util;
using Assets.Telriren.UnityUtils.UI;
using Assets.Telriren.UnityUtils.UI.FixedComponents;
using Assets.Telriren.UnityUtils.UnityExtensions;
using Telriren.Utils;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Brabedex.Scripts.Effects.Masking
{
    public class ItemMask<T> : RectTransformBehaviour where T : ItemBase, IMaskItem
    {
        /// <summary>
        /// Alpha used for the mask image when the item is masked with a fully transparent colour,
        /// so the image is opaque while showMaskGraphic hides it.
        /// </summary>
        private const float MaskedZeroAlpha = 1f;
        private static readonly Color MaskedColor = Color.green.Change(a: MaskedZeroAlpha);
        private T _maskItem;
        public UIBehaviour? Mask { get; private set; }
        /// <summary>
        /// Starts on, is set again by OnEnable, and is checked through Use in LateUpdate to trigger
        /// one more refresh later in the frame.
        /// </summary>
        private readonly Flag _isJustEnabled = new Flag(true);

        protected override void Awake()
        {
            base.Awake();
            _maskItem = GetComponent<T>();
            _maskItem.PropertyChangeEvent += (item, property) =>
            {
                if (property == ItemProperty.Radius || property == ItemProperty.Color)
                    RefreshMask();
            };
            RefreshMask();
        }

        private float _globalRotation;

        private float GlobalRotation
        {
            get { return _globalRotation; }
            set
            {
                if (_globalRotation != value)
                {
                    _globalRotation = value;
                    RefreshMask();
                }
            }
        }

        private bool _isScaleInverted;

        private bool IsScaleInverted
        {
            get { return _isScaleInverted; }
            set
            {
                if (_isScaleInverted != value)
                {
                    _isScaleInverted = value;
                    RefreshMask();
                }
            }
        }

        public virtual void RefreshMask()
        {
            if (!enabled)
            {
                if (Mask != null)
                    DestroyMask();
                return;
            }

            EnableMask();
        }

        private void EnableMask()
        {
            // A mask whose object differs from the item's current content object is dropped before
            // the type comparison.
            if (Mask != null && Mask.gameObject != _maskItem.Content.gameObject)
                DestroyMask();
            var type = GetMaskType();
            // Comparing component types keeps an existing mask when the choice is unchanged; a
            // null type leaves the item with no mask.
            if (type != Mask?.GetType())
            {
                if (Mask != null)
                    DestroyMask();
                if (type != null)
                    Mask = _maskItem.MaskImage.rectTransform.gameObject.AddComponent(type) as UIBehaviour;
            }

            RefreshColor();
        }

        private void DestroyMask()
        {
            DestroyImmediate(Mask);
            Mask = null;
        }

        /// <summary>
        /// Frame of the last handled enable, so repeated enables within one frame refresh only
        /// once.
        /// </summary>
        private int _enabledFrame;

        protected override void OnEnable()
        {
            base.OnEnable();
            if (_enabledFrame < Time.frameCount)
            {
                _enabledFrame = Time.frameCount;
                _isJustEnabled.SetOn();
                RefreshMask();
            }
        }

        public void RefreshColor()
        {
            var isMaskUi = Mask is UnityEngine.UI.Mask;
            
            // Example: with mask enabled, colour alpha 0 and a Mask component, the image becomes
            // opaque green with showMaskGraphic off; with RectMask2D the item colour is applied
            // unchanged.
            var isMasked = _maskItem.IsMaskEnabled && _maskItem.Color.A == 0 && isMaskUi;
            _maskItem.MaskImage.color = isMasked ? MaskedColor : (Color) _maskItem.Color;
            if (isMaskUi)
                ((UnityEngine.UI.Mask) Mask!).showMaskGraphic = !isMasked;
        }

        private Type? GetMaskType()
        {
            // RectMask2D clips only axis-aligned rectangles, so any rotation, a non-rectangular
            // shape or a negative scale selects the stencil-based Mask instead.
            if (_maskItem.IsMaskEnabled)
                if (GlobalRotation.FuzzyEqualsZero() && !_maskItem.IsNonRectMask && !IsScaleInverted)
                    return typeof(RectMask2D);
                else
                    return typeof(Mask);

            return null;
        }

        public void OnChildStrokeChange()
        {
            UnityBugs.FixGameObjectPosition(gameObject);
        }

        public void Update()
        {
            // These setters call RefreshMask only when a value actually changes, so unchanged
            // frames cost no rebuild.
            GlobalRotation = transform.rotation.eulerAngles.z;
            IsScaleInverted = transform.lossyScale.x < 0 || transform.lossyScale.y < 0;
        }

        public void LateUpdate()
        {
            if (_isJustEnabled.Use())
                RefreshMask();
        }

        public void OnSetMaterial()
        {
            if (Mask.GetType() == typeof(Mask))
                UnityBugs.FixGameObjectPosition(gameObject);
        }
    }
}
