using System;
using Assets.Telriren.UnityUtils.UI.Utils;
using UnityEngine;

namespace Assets.Telriren.UnityUtils.UnityUtils
{
	/// <summary>
	/// Keeps the world point at a normalized position of a rect in place across a using block:
	/// on Dispose the rect is moved so that the point is back where it was.
	/// </summary>
	public class KeepGlobalAnchorPosition : IDisposable
	{
		private readonly RectTransform _transform;
		private readonly Vector2 _anchor;
		private readonly Vector3[] _corners = RectTransformUtil.CreateCornersArray();
		private readonly Vector3 _position;

		public KeepGlobalAnchorPosition(RectTransform transform, Vector2 anchor)
		{
			_transform = transform;
			_anchor = anchor;
			_position = GetAnchorPosition();
		}

		public void Dispose()
		{
			_transform.position += _position - GetAnchorPosition();
		}

		private Vector3 GetAnchorPosition()
		{
			_transform.GetWorldCorners(_corners);
			return RectTransformUtil.GetWorldAnchor(_corners, _anchor);
		}
	}
}
