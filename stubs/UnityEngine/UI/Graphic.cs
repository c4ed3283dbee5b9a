// Stand-in for Unity's Graphic, MaskableGraphic and Image: colour and raycast state on a RectTransform; nothing is drawn
// (no pixel-perfect snapping, no material modifiers).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;

		public RectTransform rectTransform => transform as RectTransform;
		public Canvas canvas => GetComponentInParent<Canvas>();

		public static Material defaultGraphicMaterial { get; } = new Material();

		public virtual Material GetModifiedMaterial(Material baseMaterial) => baseMaterial;

		public Vector2 PixelAdjustPoint(Vector2 point) => point;
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
	}
}
