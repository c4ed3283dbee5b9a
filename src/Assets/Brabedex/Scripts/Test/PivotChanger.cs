using Assets.Telriren.UnityUtils.UI;
using UnityEngine;

namespace Assets.Brabedex.Scripts.Test
{
	/// <summary>
	/// Reapplies the public Pivot field to the RectTransform every frame, starting from the pivot
	/// the RectTransform had in Awake.
	/// </summary>
	public class PivotChanger : RectTransformBehaviour
	{
		public Vector2 Pivot;

		protected override void Awake()
		{
			base.Awake();

			Pivot = RectTransform.pivot;
		}

		public void Update()
		{
			RectTransform.pivot = Pivot;
		}
	}
}
