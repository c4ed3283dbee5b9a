/*
 * Default stroke for new items: width 1, color black.
 */
using UnityEngine;

namespace Assets.Brabedex.Scripts.Constants
{
	public static class InitialPropertyValues
	{
		public static readonly int StrokeWidth = 1;

		public static readonly Color StrokeColor = Color.black;
	}
}
