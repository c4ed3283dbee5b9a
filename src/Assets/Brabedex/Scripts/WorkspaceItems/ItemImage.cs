using Assets.Telriren.UnityUtils.UI;
using UnityEngine.UI;

namespace Assets.Brabedex.Scripts.WorkspaceItems
{
	/// <summary>
	/// An extra image drawn for an item (as its shadow), placed under the item's object.
	/// </summary>
	public class ItemImage : RectTransformBehaviour
	{
		public Image Image { get; private set; }
		public Item Item { get; private set; }
		public float Radius { get; set; }

		/// <summary>
		/// How far, in pixels, the image's edge is softened.
		/// </summary>
		public virtual float AntiAliasDistance => 1f;

		protected override void DoInitialize()
		{
			base.DoInitialize();
			Image = GetComponent<Image>();
			Item = GetComponentInParent<Item>();
		}

		public virtual void OnResize()
		{
		}
	}
}
