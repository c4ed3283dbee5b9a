using Assets.Telriren.UnityUtils.UI;
using UnityEngine;

namespace Brabedex.Scripts.TextWorkspaceItem
{
	public class RectTransformScale : RectTransformBehaviour
	{
		/// <summary>
		/// Screen pixels per local unit: 1 at 100 % zoom, 1.5 at 150 %.
		/// </summary>
		public float PixelSize => Mathf.Abs(RectTransform.lossyScale.x);
	}
}
