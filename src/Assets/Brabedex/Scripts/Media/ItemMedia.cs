using UnityEngine;

namespace Assets.Brabedex.Scripts.Media
{
	/// <summary>
	/// The media resource an item shows.
	/// </summary>
	public class ItemMedia
	{
		public ItemMedia(MediaResource resource)
		{
			Resource = resource;
		}

		public MediaResource Resource { get; }

		public Vector2 Size => Resource.Size;
	}
}
