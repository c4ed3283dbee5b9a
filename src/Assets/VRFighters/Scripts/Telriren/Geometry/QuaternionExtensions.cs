/*
 * Quaternion helpers: each one takes the quaternion by value and returns a new result. They wrap
 * SetLookRotation and RotateTowards, copy the components into a Vector4, and limit the rotation
 * around the X axis.
 */
using UnityEngine;

namespace Assets.VRFighters.Scripts.Telriren.Geometry
{
	public static class QuaternionExtensions
	{
		public static Quaternion ChangeLookDirection(this Quaternion quaternion, Vector3 newDirection)
		{
			quaternion.SetLookRotation(newDirection);
			return quaternion;
		}

		public static Vector4 ToVector4(this Quaternion quaternion)
		{
			return new Vector4(quaternion.x, quaternion.y, quaternion.z, quaternion.w);
		}

		public static Quaternion RotateTowards(this Quaternion quaternion, Quaternion target, float maxDegreesDelta)
		{
			return Quaternion.RotateTowards(quaternion, target, maxDegreesDelta);
		}

		public static Quaternion ClampAroundXAxis(this Quaternion quaternion, float min, float max)
		{
			// Dividing by w makes w equal 1, so x becomes the tangent of half the X angle; the
			// angle is clamped in degrees and x is rebuilt from it. For example, x = 0.5 gives
			// 2·atan(0.5) ≈ 53.1°, and with a max of 45 x becomes tan(22.5°) ≈ 0.414. The returned
			// quaternion keeps w = 1.
			quaternion.x /= quaternion.w;
			quaternion.y /= quaternion.w;
			quaternion.z /= quaternion.w;
			quaternion.w = 1.0f;

			var angleX = 2.0f * Mathf.Rad2Deg * Mathf.Atan(quaternion.x);
			angleX = Mathf.Clamp(angleX, min, max);
			quaternion.x = Mathf.Tan(0.5f * Mathf.Deg2Rad * angleX);
			return quaternion;
		}
	}
}
