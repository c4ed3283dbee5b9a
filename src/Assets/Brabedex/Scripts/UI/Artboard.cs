/*
 * An artboard exposes its position, size, masking and home flag as item properties, and each
 * setter dispatches a property change so listeners update. Position and size live on the
 * RectTransform: X and Y come from anchoredPosition, and Width and Height from sizeDelta. The
 * background image is both the graphic content and the mask image, and ArtboardMask reads
 * MaskChildren when it is refreshed. The artboard serializes as ArtboardData.
 */
using Assets.Brabedex.Scripts.Constants;
using Assets.Brabedex.Scripts.Hierarchy;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Telriren.UnityUtils.Architecture;
using Brabedex.Scripts.Effects.Masking;
using Brabedex.Scripts.WorkspaceParts;
using UnityEngine;
using UnityEngine.UI;
using Assets.Brabedex.Scripts.Serialization;
using Assets.Brabedex.Scripts.Serialization.Items;

namespace Assets.Brabedex.Scripts.UI
{
	/// <summary>
	/// A screen of a symbol. X and Y place it among the symbol's artboards, growing to the right
	/// and downward; its items sit in ChildrenContainer, moved by ChildrenOffset.
	/// </summary>
	[ResourcesPath("Prefabs/WorkspaceItems/Artboard", false)]
	public class Artboard : ItemBase, IMaskItem
	{
		[SerializeField] private Image _background;
		private bool _isHome;
		private bool _maskChildren = true;

		public override ItemType ItemType => ItemType.Artboard;

		protected override ISerializedItemData DoSerialize(ISerializationConfig config = null)
		{
			return new ArtboardData(this, config);
		}

		protected override Graphic GraphicContent => _background;

		public Transform Content => _background.transform;
		public Image MaskImage => _background;
		public bool IsMaskEnabled => MaskChildren;
		public bool IsNonRectMask => false;

		/// <summary>
		/// Whether the artboard clips its items to its rect.
		/// </summary>
		[ItemProperty(false)]
		public bool MaskChildren
		{
			get { return _maskChildren; }
			set
			{
				_maskChildren = value;
				// The mask is refreshed after the field is set, so it reads the new value.
				GetComponent<ArtboardMask>().RefreshMask();
				DispatchPropertyChange(ItemProperty.MaskChildren);
			}
		}

		public ItemNames Names => new ItemNames(this);

		public Vector2 ArtboardPosition
		{
			get { return RectTransform.anchoredPosition; }
			set
			{
				// Both X and Y are reported even when only one of them changed.
				RectTransform.anchoredPosition = value;
				DispatchPropertyChange(ItemProperty.X);
				DispatchPropertyChange(ItemProperty.Y);
			}
		}

		[ItemProperty(false)]
		public float X
		{
			get { return ArtboardPosition.x; }
			set { ArtboardPosition = new Vector2(value, ArtboardPosition.y); }
		}

		[ItemProperty(false)]
		public float Y
		{
			// Y is stored in anchoredPosition multiplied by AxisDirection.y and multiplied again
			// on read, which returns the value that was set only when that factor is 1 or -1.
			get { return ArtboardPosition.y * WorkspaceConstants.AxisDirection.y; }
			set { ArtboardPosition = new Vector2(ArtboardPosition.x, value * WorkspaceConstants.AxisDirection.y); }
		}

		public Vector2 Size
		{
			get { return RectTransform.sizeDelta; }
			set
			{
				// Vector2.Max clamps each component on its own, so a width below the minimum is
				// raised while a valid height stays as given.
				RectTransform.sizeDelta = Vector2.Max(value, WorkspaceConstants.MinArtboardSize);
				DispatchPropertyChange(ItemProperty.Width);
				DispatchPropertyChange(ItemProperty.Height);
			}
		}

		[ItemProperty(false)]
		public float Width
		{
			get { return Size.x; }
			set { Size = new Vector2(value, Size.y); }
		}

		[ItemProperty(false)]
		public float Height
		{
			get { return Size.y; }
			set { Size = new Vector2(Size.x, value); }
		}

		public Vector2 ChildrenOffset
		{
			get { return new Vector2(ChildrenOffsetX, ChildrenOffsetY); }
			set
			{
				// Sets the two components through their own properties, one after the other.
				ChildrenOffsetX = value.x;
				ChildrenOffsetY = value.y;
			}
		}

		/// <summary>
		/// The artboard a prototype of the symbol starts on.
		/// </summary>
		[ItemProperty(false)]
		public bool IsHome
		{
			get { return _isHome; }
			set
			{
				_isHome = value;
				DispatchPropertyChange(ItemProperty.IsHome);
			}
		}
	}
}
