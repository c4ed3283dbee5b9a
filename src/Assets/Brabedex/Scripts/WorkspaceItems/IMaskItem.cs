using Assets.Brabedex.Scripts.Serialization;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Brabedex.Scripts.WorkspaceItems
{
	/// <summary>
	/// An item that can clip its children: MaskImage, on the Content object, is the mask's graphic.
	/// </summary>
	public interface IMaskItem
	{
		Transform Content { get; }
		Image MaskImage { get; }
		bool IsMaskEnabled { get; }
		bool IsNonRectMask { get; }
		SerializableColor Color { get; }
	}
}
