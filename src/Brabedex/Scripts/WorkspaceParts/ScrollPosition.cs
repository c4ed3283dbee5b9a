using System;
using Assets.Brabedex.Scripts.Serialization;

namespace Brabedex.Scripts.WorkspaceParts
{
	/// <summary>
	/// Where the view of a symbol was scrolled and zoomed.
	/// </summary>
	[Serializable]
	public struct ScrollPosition
	{
		public SerializableVector2 Position;
		public float Zoom;
	}
}
