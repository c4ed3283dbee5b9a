using System.Collections.Generic;
using System.Linq;
using Assets.Externals.Telriren.UnityUtils.Testing;
using Assets.Telriren.UnityUtils.UnityConstants;
using UnityEngine;

namespace Assets.Telriren.UnityUtils.UnityExtensions
{
	public static class InputExtensions
	{
		/// <summary>
		/// Whether the key went down in this frame.
		/// </summary>
		public static bool IsDown(this KeyCode key)
		{
			return Input.GetKeyDown(key);
		}

		/// <summary>
		/// Whether the button went down in this frame, or a simulated press of it lasts.
		/// </summary>
		public static bool IsDown(this MouseButton button)
		{
			return Input.GetMouseButtonDown((int) button) || TestsMousePress.IsPressed(button);
		}

		/// <summary>
		/// Whether any of the keys is held.
		/// </summary>
		public static bool IsAnyKey(this IEnumerable<KeyCode> keys)
		{
			return keys.Any(Input.GetKey);
		}

		/// <summary>
		/// Whether any of the keys went down in this frame.
		/// </summary>
		public static bool IsAnyKeyDown(this IEnumerable<KeyCode> keys)
		{
			return keys.Any(Input.GetKeyDown);
		}
	}
}
