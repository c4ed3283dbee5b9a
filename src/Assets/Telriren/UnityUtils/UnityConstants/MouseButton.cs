using UnityEngine.EventSystems;

namespace Assets.Telriren.UnityUtils.UnityConstants
{
	/// <summary>
	/// A mouse button, usable as Input's button number and as PointerEventData's button.
	/// </summary>
	public struct MouseButton
	{
		public static readonly MouseButton Left = new MouseButton(0);
		public static readonly MouseButton Right = new MouseButton(1);
		public static readonly MouseButton Middle = new MouseButton(2);

		public readonly int Index;

		private MouseButton(int index)
		{
			Index = index;
		}

		public static implicit operator int(MouseButton button)
		{
			return button.Index;
		}

		public static implicit operator PointerEventData.InputButton(MouseButton button)
		{
			return (PointerEventData.InputButton) button.Index;
		}
	}
}
