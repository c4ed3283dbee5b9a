using System;
using UnityEngine;

namespace Assets.Telriren.UnityUtils.Rendering
{
	/// <summary>
	/// Puts back, when disposed, the RenderTexture.active there was when it was made.
	/// </summary>
	public class RestoreActiveTexture : IDisposable
	{
		private readonly RenderTexture _active = RenderTexture.active;

		public void Dispose()
		{
			RenderTexture.active = _active;
		}
	}
}
