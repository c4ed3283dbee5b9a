using System;
using System.IO;
using UnityEngine;

namespace Assets.Telriren.UnityUtils.Utils
{
	public static class FileUtils
	{
		/// <summary>
		/// Deletes the file if it exists; a failure is logged as a warning, not thrown.
		/// </summary>
		public static void SafeDelete(string path)
		{
			try
			{
				if (File.Exists(path))
				{
					File.Delete(path);
				}
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
			{
				Debug.LogWarning("Cannot delete " + path + ": " + e.Message);
			}
		}
	}
}
