/*
 * Workspace rules and defaults: the click count that starts editing, opacity and pixel scales,
 * minimum changes for movement, rotation and anchors, zoom steps, axis and anchor conventions, and
 * default colors and sizes for items, symbols, artboards, groups and masks.
 */
using Assets.Telriren.UnityUtils.UnityExtensions;
using UnityEngine;

namespace Assets.Brabedex.Scripts.Constants
{
	public static class WorkspaceConstants
	{
		public const int EditClickCount = 2;

		public const string RootName = null;

		public static readonly Color DefaultItemColor = Color.white;

		/// <summary>
		/// The opacity ceiling is 100, unlike a Color alpha, which tops out at 1.
		/// </summary>
		public const float MaxOpacity = 100;

		public const int PixelsPerUnit = 100;
		/// <summary>
		/// Thresholds at which a change counts: 0.5 for movement, 0.05 for rotation, 0.01 for
		/// anchors.
		/// </summary>
		public static readonly float MinMovementDifference = 0.5f;
		public static readonly float MinRotationDifference = 0.05f;
		public static readonly float MinAnchorDifference = 0.01f;

		public static readonly Vector2 MinArtboardSize = new Vector2(10, 10);

		public static readonly float ZoomStep = 0.02f;
		public static readonly float ZoomMult = 2;

		public static readonly float ZoomSpeed = 0.7f;

		/// <summary>
		/// In Unity's bottom-up normalized anchors, (0, 1) is top-left. AxisDirection's -1 flips y,
		/// so increasing y runs downward.
		/// </summary>
		public static readonly Vector2 DefaultAnchor = new Vector2(0, 1);
		public static readonly Vector2 AxisDirection = new Vector2(1, -1);

		/// <summary>
		/// Transparent colors come from Change(a: 0) on black or white; ArtboardColor alone keeps
		/// opaque white.
		/// </summary>
		public static readonly Color BlankColor = Color.black.Change(a: 0);

		public static readonly Vector2 DefaultSymbolSize = new Vector2(100, 100);
		public static readonly Color SymbolArtboardColor = Color.white.Change(a: 0);
		public static readonly Color ArtboardColor = Color.white;
		public static readonly Color GroupColor = Color.white.Change(a: 0);
		public static readonly Color MaskColor = Color.white.Change(a: 0);

		public static readonly string DefaultFont = "Arial";
	}
}
