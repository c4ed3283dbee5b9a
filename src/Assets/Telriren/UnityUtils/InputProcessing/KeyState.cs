namespace Assets.Telriren.UnityUtils.InputProcessing
{
	public enum KeyState
	{
		/// <summary>
		/// Every frame while the key is held.
		/// </summary>
		Pressed,
		/// <summary>
		/// Only in the frame the key goes down.
		/// </summary>
		Down
	}
}
