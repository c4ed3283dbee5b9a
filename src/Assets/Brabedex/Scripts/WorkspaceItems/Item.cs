using System;
using Assets.Brabedex.Scripts.Constants;
using Assets.Brabedex.Scripts.Media;
using Assets.Brabedex.Scripts.UI.Sizing;
using Assets.Telriren.UnityUtils.UnityExtensions;
using Brabedex.Scripts.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Brabedex.Scripts.WorkspaceItems
{
	/// <summary>
	/// An item placed in an artboard: a rect whose pivot is the Anchor. X and Y grow to the right
	/// and downward from the parent's top-left corner; a negative signed size flips the item.
	/// </summary>
	public abstract class Item : ItemBase, ISelectable
	{
		[SerializeField] private Transform _content;
		[SerializeField] private Image _image;
		[SerializeField] private CanvasGroup _canvasGroup;
		private string _mediaFile;
		private bool _isUsingMedia;

		public Transform Content => _content;
		public Image Image => _image;

		protected override Graphic GraphicContent => _image;

		public ItemMedia Media { get; private set; }

		/// <summary>
		/// The file name of the media resource the item shows (an image shows in its Image), or null.
		/// </summary>
		public virtual string MediaFile
		{
			get { return _mediaFile; }
			set
			{
				UseMedia(false);
				_mediaFile = value;
				var resource = Workspace is UI.Workspace workspace ? workspace.MediaManager.GetResourceById(value) : null;
				Media = resource != null ? new ItemMedia(resource) : null;
				UseMedia(!IsRemoved);
				if (_image != null)
				{
					_image.sprite = (resource as ImageResource)?.GetSprite();
				}
				DispatchPropertyChange(ItemProperty.MediaFile);
			}
		}

		private bool IsRemoved => Workspace != null && Workspace.RemovedItems != null && transform.IsChildOf(Workspace.RemovedItems);

		/// <summary>
		/// The item counts as a use of its media while it is in the document: not taken out among
		/// the removed items (kept for undo) nor destroyed.
		/// </summary>
		private void UseMedia(bool use)
		{
			if (Media != null && use != _isUsingMedia)
			{
				_isUsingMedia = use;
				Media.Resource.UseCount += use ? 1 : -1;
			}
		}

		protected override void OnTransformParentChanged()
		{
			base.OnTransformParentChanged();
			UseMedia(!IsRemoved);
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			UseMedia(false);
		}

		/// <summary>
		/// The graphic that takes the clicks on the item.
		/// </summary>
		public Graphic RaycastContent { get; set; }

		public ISelectable Selectable => this;

		/// <summary>
		/// The type of the context menu the item opens; null for none.
		/// </summary>
		public virtual Type ContextMenuType => null;

		public virtual bool IsScrollEnabled => false;

		public virtual ItemTransform GetItemTransform()
		{
			return new ItemTransform(this);
		}

		public virtual void DispatchPositionChange()
		{
			DispatchPropertyChange(ItemProperty.X);
			DispatchPropertyChange(ItemProperty.Y);
		}

		public Vector2 LocalPosition
		{
			get { return RectTransform.anchoredPosition; }
			set
			{
				RectTransform.anchoredPosition = value;
				DispatchPositionChange();
			}
		}

		/// <summary>
		/// The position from the top-left corner of its artboard's items, as LocalPosition counts.
		/// </summary>
		public Vector2 PositionInArtboard
		{
			get { return GetPositionIn(ParentArtboard); }
			set { LocalPosition += value - PositionInArtboard; }
		}

		[ItemProperty]
		public float X
		{
			get { return LocalPosition.x; }
			set { LocalPosition = new Vector2(value, LocalPosition.y); }
		}

		[ItemProperty]
		public float Y
		{
			get { return LocalPosition.y * WorkspaceConstants.AxisDirection.y; }
			set { LocalPosition = new Vector2(LocalPosition.x, value * WorkspaceConstants.AxisDirection.y); }
		}

		public Vector2 SizeAbs => RectTransform.sizeDelta;

		public Vector2 SignedSize => ((Vector2) RectTransform.localScale).SignsNoZero().Multiply(SizeAbs);

		[ItemProperty]
		public float Width
		{
			get { return SizeAbs.x; }
			set { Resize(new Vector2(value, SignedSize.y)); }
		}

		[ItemProperty]
		public float Height
		{
			get { return SizeAbs.y; }
			set { Resize(new Vector2(SignedSize.x, value)); }
		}

		/// <summary>
		/// Sets the signed size: the signs flip the item.
		/// </summary>
		public void Resize(Vector2 signedSize)
		{
			RectTransform.SetSignedSize(signedSize);
			OnResize();
			DispatchPropertyChange(ItemProperty.Width);
			DispatchPropertyChange(ItemProperty.Height);
		}

		public virtual void OnResize()
		{
		}

		/// <summary>
		/// Degrees, counter-clockwise.
		/// </summary>
		[ItemProperty]
		public float Rotation
		{
			get { return RectTransform.localEulerAngles.z; }
			set
			{
				RectTransform.localEulerAngles = new Vector3(0, 0, value);
				DispatchPropertyChange(ItemProperty.Rotation);
			}
		}

		/// <summary>
		/// From 0 to WorkspaceConstants.MaxOpacity.
		/// </summary>
		[ItemProperty]
		public float Opacity
		{
			get { return _canvasGroup.alpha * WorkspaceConstants.MaxOpacity; }
			set
			{
				_canvasGroup.alpha = Mathf.Clamp01(value / WorkspaceConstants.MaxOpacity);
				DispatchPropertyChange(ItemProperty.Opacity);
			}
		}

		/// <summary>
		/// The pivot, in parts of the size from the bottom-left corner.
		/// </summary>
		[ItemProperty(false)]
		public Vector2 Anchor
		{
			get { return RectTransform.pivot; }
			set
			{
				RectTransform.pivot = value;
				DispatchPropertyChange(ItemProperty.Anchor);
			}
		}
	}
}
