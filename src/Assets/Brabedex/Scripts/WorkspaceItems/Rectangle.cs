/*
 * A rectangle item whose stroke, corner radius, shadow and masking settings are plain fields
 * behind reflected [ItemProperty] setters. Each setter stores its value and raises the
 * property-change event. A handler added in Awake answers every change by pushing all the shadow
 * values into a RectangleShadow, which is created only once the shadow is first enabled.
 * MaskChildren also asks the attached RectangleMask to refresh, and the IMaskItem members expose
 * the image, whether the mask is on, and whether it is rounded.
 */
using Assets.Brabedex.Scripts.Constants;
using Assets.Brabedex.Scripts.Hierarchy;
using Assets.Brabedex.Scripts.Serialization;
using Assets.Telriren.UnityUtils.Architecture;
using Brabedex.Scripts.Effects.Masking;
using Brabedex.Scripts.Effects.Shadow;
using Brabedex.Scripts.WorkspaceParts;
using UnityEngine;
using Assets.Brabedex.Scripts.Serialization.Items;
using UnityEngine.UI;

namespace Assets.Brabedex.Scripts.WorkspaceItems
{
	/// <summary>
	/// A filled rectangle; the stroke, corner radius and shadow are values the effects read.
	/// </summary>
	[ResourcesPath("Prefabs/WorkspaceItems/Rectangle", false)]
	public class Rectangle : Item, IMaskItem
	{
		private float _radius;
		private SerializableColor _strokeColor = InitialPropertyValues.StrokeColor;
		private float _strokeWidth = InitialPropertyValues.StrokeWidth;
		private bool _isShadowEnabled;
		private float _shadowX;
		private float _shadowY;
		private float _shadowBlur;
		private SerializableColor _shadowColor = UnityEngine.Color.black;
		private RectangleShadow _shadow;
		private bool _maskChildren;

		public static Rectangle Instantiate(WorkspaceBase workspace, Transform parent)
		{
			return Create<Rectangle>(workspace, parent);
		}

		public override ItemType ItemType => ItemType.Rectangle;

		protected override ISerializedItemData DoSerialize(ISerializationConfig config = null)
		{
			return new RectangleData(this, config);
		}

		protected override void Awake()
		{
			base.Awake();
			// Any property change re-applies all the shadow values, not only a change to a shadow
			// property.
			PropertyChangeEvent += (item, property) => RefreshShadow();
			RefreshShadow();
		}

		public override void OnResize()
		{
			base.OnResize();
			// The shadow does not exist until it is first enabled, so a resize before then has
			// nothing to pass on.
			if (_shadow != null)
			{
				_shadow.OnResize();
			}
		}

		/// <summary>
		/// The shadow is made when first enabled and then follows the shadow values.
		/// </summary>
		private void RefreshShadow()
		{
			if (_shadow == null)
			{
				// With no shadow yet and the shadow disabled, nothing is built. Once it is built,
				// disabling only hides it, so it is never removed here.
				if (!IsShadowEnabled)
				{
					return;
				}
				_shadow = RectangleShadow.AddShadow(this);
			}
			_shadow.IsVisible = IsShadowEnabled;
			_shadow.Radius = Radius;
			_shadow.Color = ShadowColor;
			_shadow.X = ShadowX;
			_shadow.Y = ShadowY;
			_shadow.Anchor = Anchor;
			_shadow.Blur = ShadowBlur;
		}

		[ItemProperty(false)]
		public override string MediaFile { get { return base.MediaFile; } set { base.MediaFile = value; } }

		public void SetMedia(string file)
		{
			MediaFile = file;
		}

		[ItemProperty]
		public float Radius { get { return _radius; } set { Set(ref _radius, value, ItemProperty.Radius); } }

		[ItemProperty]
		public SerializableColor StrokeColor { get { return _strokeColor; } set { Set(ref _strokeColor, value, ItemProperty.StrokeColor); } }

		[ItemProperty]
		public float StrokeWidth { get { return _strokeWidth; } set { Set(ref _strokeWidth, value, ItemProperty.StrokeWidth); } }

		[ItemProperty(false)]
		public bool IsShadowEnabled { get { return _isShadowEnabled; } set { Set(ref _isShadowEnabled, value, ItemProperty.IsShadowEnabled); } }

		[ItemProperty]
		public float ShadowX { get { return _shadowX; } set { Set(ref _shadowX, value, ItemProperty.ShadowX); } }

		[ItemProperty]
		public float ShadowY { get { return _shadowY; } set { Set(ref _shadowY, value, ItemProperty.ShadowY); } }

		[ItemProperty]
		public float ShadowBlur { get { return _shadowBlur; } set { Set(ref _shadowBlur, value, ItemProperty.ShadowBlur); } }

		[ItemProperty]
		public SerializableColor ShadowColor { get { return _shadowColor; } set { Set(ref _shadowColor, value, ItemProperty.ShadowColor); } }

		/// <summary>
		/// Whether the rectangle clips its children to its shape.
		/// </summary>
		[ItemProperty(false)]
		public bool MaskChildren
		{
			get { return _maskChildren; }
			set
			{
				Set(ref _maskChildren, value, ItemProperty.MaskChildren);
				// The mask is refreshed after the event is dispatched, so change handlers run
				// before it. This needs a RectangleMask on the same object.
				GetComponent<RectangleMask>().RefreshMask();
			}
		}

		public Image MaskImage => Image;
		public bool IsMaskEnabled => MaskChildren;
		/// <summary>
		/// A radius above zero means rounded corners, so the mask is not a plain rectangle; a
		/// radius of 0 or below counts as rectangular.
		/// </summary>
		public bool IsNonRectMask => Radius > 0;

		/// <summary>
		/// Stores without comparing, so setting an equal value still raises the event and refreshes
		/// the shadow.
		/// </summary>
		private void Set<T>(ref T field, T value, ItemProperty property)
		{
			field = value;
			DispatchPropertyChange(property);
		}
	}
}
